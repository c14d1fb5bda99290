using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    /// <summary>
    /// Stable-fluids solver on an n by n grid surrounded by a one-cell border, so every array is
    /// (n+2) square and the visible cells are 1..n; with n = 50 each array is 52 by 52.
    /// </summary>
    public class DynamicFluid
    {
        int pixelSize = 10;
        static int n = 50; // grid size.
        /// <summary>
        /// Static because field initializers below size their arrays from it; changing n resizes
        /// every field and both brush sizes.
        /// </summary>
        static int gridSize = n + 2;
    
        // fluid field stuff
        float[,] u = new float[gridSize, gridSize];
        float[,] v = new float[gridSize, gridSize];
        float[,] uPrev = new float[gridSize, gridSize];
        float[,] vPrev = new float[gridSize, gridSize];
        float[,] dens = new float[gridSize, gridSize];
        float[,] densPrev = new float[gridSize, gridSize];
    
        // field settings
        float viscosity = 0.0001f;
        float diff = 0.0001f;
        bool showDensity = true;
        bool showVelocity = false;
        bool showNormals = false;
        bool showLighting = false;
        bool showGradient = false;
    
        /// <summary>
        /// Integer division: with n = 50 the density brush radius is 5 cells and the velocity brush
        /// radius is 2.
        /// </summary>
        int densityBrushSize = n / 10;
        int velocityBrushSize = n / 20;
        int lineSpacing = n / 20;
        bool shiftPressed = false;

        /// <summary>
        /// Velocity must be stepped before density, because density is advected by the new u and v.
        /// </summary>
        public void update(float dt)
        {
            // update fluid
            calculateVelocity(u, v, uPrev, vPrev, viscosity, dt);
            calculateDensity(dens, densPrev, u, v, diff, dt);
        }

        public void draw()
        {
            drawField(dens);
        }

        /// <summary>
        /// Only the interior cells are drawn, each as a pixelSize square shifted back by one so
        /// cell (1,1) lands at the origin; 50 cells of 10 pixels cover 500 pixels.
        /// </summary>
        private void drawField(float[,] f)
        {
            int i, j;
            for (j = 1; j <= n; j++)
            {
                for (i = 1; i <= n; i++)
                {
                    float d = f[i, j];
                    // Clamp before the byte cast so values above 255 do not wrap around to dark
                    // shades.
                    if (d > 255) d = 255;
                    if (showDensity)
                        Game1.drawing.drawRect((i-1) * pixelSize, (j-1) * pixelSize, pixelSize, pixelSize, new Color((byte)d, (byte)d, (byte)d));

                }
            }
        }
    
        private void reset()
        {
            initVelocity();
            initDensity();
        }
    
        private void initField(float[,] f)
        {
            for (int i = 0; i < gridSize; i++)
            {
                for (int j = 0; j < gridSize; j++)
                {
                    f[i, j] = 0;
                }
            }
        }
    
        private void initVelocity()
        {
            initField(u);
            initField(v);
            initField(uPrev);
            initField(vPrev);
        }
    
        private void initDensity()
        {
            initField(dens);
            initField(densPrev);
        }
    
        /**
        * Gets the index of the i-j grid point.
        * @param i The x-index of the grid point.
        * @param j The y-index of the grid point.
        */
        private int ix(int i, int j)
        {
            // Flat index for an (n+2)-wide row; with n = 50, ix(3, 2) is 3 + 2 * 52 = 107.
            return i + j * (n + 2);
        }
    
        /**
        * Adds the source field to the dest field.
        * @param x The destination array.
        * @param s The source array.
        * @param dt The timestep.
        */
        private void addSource(float[,] x, float[,] s, float dt)
        {
            // Covers the border cells too, so sources placed there are added as well.
            for (int i = 0; i < gridSize; i++)
                for (int j = 0; j < gridSize; j++)
                    x[i, j] += s[i, j] * dt;
        }
    
        /**
        * Sets the boundary for the given field.
        * @param b Specifies what fluid coordinate (x/y) to check for.
        * @param x The field to set the boundary on.
        */
        private void setBnd(int b, float[,] x)
        {
            for (int i = 1; i <= n; i++)
            {
                x[0, i] = b == 1 ? -x[1, i] : x[1, i];
                x[n + 1, i] = b == 1 ? -x[n, i] : x[n, i];
                x[i, 0] = b == 2 ? -x[i, 1] : x[i, 1];
                x[i, n + 1] = b == 2 ? -x[i, n] : x[i, n];
            }
            // Corners take the average of their two border neighbours, so this must run after the
            // edge loop has filled those cells.
            x[0, 0] = 0.5f * (x[1, 0] + x[0, 1]);
            x[0, n + 1] = 0.5f * (x[1, n + 1] + x[0, n]);
            x[n + 1, 0] = 0.5f * (x[n, 0] + x[n + 1, 1]);
            x[n + 1, n + 1] = 0.5f * (x[n, n + 1] + x[n + 1, n]);
        }
    
        /**
        * Diffuses the velocity or desity based on given dif/visc value.
        * @param b Specifies what fluid coordinate (x/y) to check for.
        * @param x The field to diffuse.
        * @param x0 The original field to diffuse.
        * @param diff The diffusion factor.
        * @param dt The timestep.
        */
        private void diffuse(int b, float[,] x, float[,] x0, float diff, float dt)
        {
            int i, j, k;
            // Diffusion strength scales with cell count squared; with dt = 0.016, diff = 0.0001
            // and n = 50, a is 0.004.
            float a = dt * diff * n * n;
            // Twenty Gauss-Seidel sweeps approximate the implicit solve; cells update in place, so
            // later cells in a sweep already see new neighbours.
            for (k = 0; k < 20; k++)
            {
                for (i = 1; i <= n; i++)
                {
                    for (j = 1; j <= n; j++)
                    {
                        x[i, j] = (x0[i, j] + a * (x[i - 1, j] + x[i + 1, j] + x[i, j - 1] + x[i, j + 1])) / (1 + 4 * a);
                    }
                }
                setBnd(b, x);
            }
        }
    
        /**
        * Projects the field - removes divergence.
        * @param u Target u field.
        * @param v Target v field.
        * @param p Output p field.
        * @param div Output div field.
        */
        private void project(float[,] u, float[,] v, float[,] p, float[,] div)
        {
            int i, j, k;
            // Cell width in unit-square space; with n = 50, h is 0.02.
            float h = 1.0f / n;
            for (i = 1; i <= n; i++)
            {
                for (j = 1; j <= n; j++)
                {
                    div[i, j] = -0.5f * h * (u[i + 1, j] - u[i - 1, j] + v[i, j + 1] - v[i, j - 1]);
                    p[i, j] = 0;
                }
            }
            setBnd(0, div);
            setBnd(0, p);
            // Same twenty-sweep relaxation as diffuse, here solving for the pressure p whose
            // gradient is then subtracted.
            for (k = 0; k < 20; k++)
            {
                for (i = 1; i <= n; i++)
                {
                    for (j = 1; j <= n; j++)
                    {
                        p[i, j] = (div[i, j] + p[i - 1, j] + p[i + 1, j] + p[i, j - 1] + p[i, j + 1]) / 4;
                    }
                }
                setBnd(0, p);
            }
            // Removing the pressure gradient leaves u and v with close to zero divergence.
            for (i = 1; i <= n; i++)
            {
                for (j = 1; j <= n; j++)
                {
                    u[i, j] -= 0.5f * (p[i + 1, j] - p[i - 1, j]) / h;
                    v[i, j] -= 0.5f * (p[i, j + 1] - p[i, j - 1]) / h;
                }
            }
            setBnd(1, u);
            setBnd(2, v);
        }
    
        /**
        * Performs advection on an x field.
        * @param b Specifies what fluid coordinate (x/y) to check for.
        * @param d Advects onto this field.
        * @param d0 Advects from this field.
        * @param u Use this u field for reference.
        * @param v Use this v field for reference.
        * @param dt THe timestep.
        */
        private void advect(int b, float[,] d, float[,] d0, float[,] u, float[,] v, float dt)
        {
            int i, j, i0, j0, i1, j1;
            float x = 0;
            float y = 0;
            float s0 = 0;
            float s1 = 0;
            float t0 = 0;
            float t1 = 0;
            float tmp1 = 0;
            float tmp2 = 0;
            float dtx;
            float dty;
    
            // Scales velocity to cells per step, since velocity is in unit-square space; dt = 0.02
            // with n = 50 gives 1, so u = 0.5 traces back half a cell.
            dtx = dty = dt * n;
    
            for (i = 1; i <= n; i++)
            {
                for (j = 1; j <= n; j++)
                {
    
                    // calculate tmp1/tmp2
                    tmp1 = dtx * u[i, j];
                    tmp2 = dty * v[i, j];
    
                    // compute x/y
                    x = i - tmp1;
                    y = j - tmp2;
    
                    // clamp range
                    x = Math.Max(0.5f, x);
                    x = Math.Min(n + 0.5f, x);
                    i0 = (int)Math.Floor(x);
                    i1 = i0 + 1;
                    y = Math.Max(0.5f, y);
                    y = Math.Min(n + 0.5f, y);
                    j0 = (int)Math.Floor(y);
                    j1 = j0 + 1;
    
                    // Bilinear weights: x = 3.25 gives i0 = 3, s1 = 0.25, s0 = 0.75.
                    s1 = x - i0;
                    s0 = 1 - s1;
                    t1 = y - j0;
                    t0 = 1 - t1;
    
                    d[i, j] = s0 * (t0 * d0[i0, j0] + t1 * d0[i0, j1]) + s1 * (t0 * d0[i1, j0] + t1 * d0[i1, j1]);
                }
            }
            setBnd(b, d);
        }
    
        /**
        * Calculates the velocity fields u/v from densities and viscosity.
        * @param u The resulting u field.
        * @param v The resulting v field.
        * @param u0 The original u field.
        * @param v0 The original v field.
        * @param visc The viscosity.
        * @param dt The timestep.
        */
        private void calculateVelocity(float[,] u, float[,] v, float[,] u0, float[,] v0, float visc,
 float dt)
        {
            addSource(u, u0, dt);
            addSource(v, v0, dt);
            // The swaps only rebind locals, so the class fields hold whichever array each step
            // last wrote; results therefore flow back through the shared arrays, not through
            // names.
            float[,] tmp = u;
            u = u0;
            u0 = tmp;
            tmp = v;
            v = v0;
            v0 = tmp;
            diffuse(1, u, u0, visc, dt);
            diffuse(2, v, v0, visc, dt);
            // uPrev and vPrev serve as scratch pressure and divergence here, overwriting the
            // injected forces.
            project(u, v, u0, v0);
            tmp = u;
            u = u0;
            u0 = tmp;
            tmp = v;
            v = v0;
            v0 = tmp;
            // Advects with the projected field as its own velocity, read from the swapped-out
            // copies.
            advect(1, u, u0, u0, v0, dt);
            advect(2, v, v0, u0, v0, dt);
            project(u, v, u0, v0);
        }
    
        /**
        * Calculates the density fields u/v from densities and viscosity.
        * @param x The resulting density field.
        * @param x0 The original density field.
        * @param u The velocity u field.
        * @param v The velocity v field.
        * @param diff The diffusion factor.
        * @param dt The timestep.
        */
        private void calculateDensity(float[,] x, float[,] x0, float[,] u, float[,] v, float diff,
 float dt)
        {
            addSource(x, x0, dt);
            float[,] tmp = x;
            x = x0;
            x0 = tmp;
            diffuse(0, x, x0, diff, dt);
            tmp = x;
            x = x0;
            x0 = tmp;
            advect(0, x, x0, u, v, dt);
        }
    
        private void setForceArea(float[,] field, int x, int y, float strength, float radius)
        {
            int i, j;
            float falloff;
            int dx, dy;
            float xMin = range(x - radius, 1, n);
            float xMax = range(x + radius, 1, n);
            float yMin = range(y - radius, 1, n);
            float yMax = range(y + radius, 1, n);
    
            for (i = (int)xMin; i <= xMax; i++)
            {
                dx = x - i;
                for (j = (int)yMin; j <= yMax; j++)
                {
                    dy = y - j;
                    // Linear falloff from 1 at the brush centre to 0 at the radius; clamped to 0..1,
                    // scaled by the strength and divided by 10000 before being added.
                    falloff = (float)(1 - (Math.Sqrt(dx * dx + dy * dy) / radius));
                    field[i, j] += strength * range(falloff, 0, 1) / 10000;
                }
            }
        }
    
        private float range(float f, float minf, float maxf)
        {
            return (Math.Max(Math.Min(f, maxf), minf));
        }

        /// <summary>
        /// Clears all source fields first, so each call replaces the previous frame's input rather
        /// than adding to it.
        /// </summary>
        public void setForce(Vector2 position, Vector2 direction, bool addDensity)
        {
            initField(densPrev);
            initField(uPrev);
            initField(vPrev);

            // Converts screen pixels to grid cells using the same pixelSize used for drawing.
            int x = (int)position.X / pixelSize;
            int y = (int)position.Y / pixelSize;
            if (!addDensity)
            {
                setForceArea(uPrev, x, y, direction.X, velocityBrushSize);
                setForceArea(vPrev, x, y, direction.Y, velocityBrushSize);
            }
            else
            {
                // Density strength comes from the summed direction components, truncated, then
                // clamped to 0..2.
                int strength = (int)(direction.X + direction.Y);
                setForceArea(densPrev, x, y, range(Math.Abs(strength), 0, 2), densityBrushSize);
            }
        }
    }
}
