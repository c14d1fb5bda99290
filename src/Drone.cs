/*
 * Drives an enemy that first flies to a random waypoint near where it starts, then homes in on a
 * player. The constructor and reset both set life, points and target and pick that waypoint.
 * Update runs a two-state machine on the state, speed and acceleration fields, moving from state 0
 * to state 1 once the waypoint is reached.
 */
using Microsoft.Xna.Framework;
using System;

namespace Fittest
{
internal class Drone : Enemy
{
    private int state;
    private Vector2 firstWayPoint;
    private float acceleration = 2.0f;

    /// <summary>
    /// A value of -1 makes state 1 chase the closest player; any other value indexes Game1.player.
    /// </summary>
    public int target;

    public Drone(Vector2 position, int playerToFollow, ref Animation anim) : base(position, ref anim)
    {
        life = 3;
        pointValue = 10;

        target = playerToFollow;

        // Offsets the position by up to 250 either way, then clamps it to 50..1350 and 50..950;
        // e.g. X 1300 with random 0.9 gives 1500, clamped to 1350.
        int x = (int)(Game1.nextRandom() * 500.0f - 250.0f + getPositionX());
        int y = (int)(Game1.nextRandom() * 500.0f - 250.0f + this.position.Y);

        if (x < 50)
            x = 50;
        if (y < 50)
            y = 50;
        if (x > 1350)
            x = 1350;
        if (y > 950)
            y = 950;

        firstWayPoint = new Vector2(x, y);
    }

    /*
     * realize the getters and the setters
     */
    public float getRotation()
    {
        return rotation;
    }

    public int getTarget()
    {
        return target;
    }

    public override void reset(int value)
    {
        // Repeats the constructor's setup so the drone starts again in state 0 with a new
        // waypoint.
        state = 0;
        life = 3;
        pointValue = 10;

        target = value;

        int x = (int)(Game1.nextRandom() * 500.0f - 250.0f + getPositionX());
        int y = (int)(Game1.nextRandom() * 500.0f - 250.0f + position.Y);

        if (x < 50)
            x = 50;
        if (y < 50)
            y = 50;
        if (x > 1350)
            x = 1350;
        if (y > 950)
            y = 950;

        firstWayPoint = new Vector2(x, y);
    }

    public override int getName()
    {
        return ENEMIES.DRONE;
    }

    public void setTarget(int player)
    {
        target = player;
    }

    /*
     * update the Drone
     * @time is the update time
     */
    public override void update(int time)
    {
        switch (state)
        {
            case 0:  // the Drone flies to the first random WayPoint.
                speed = firstWayPoint - position;
                speed.Normalize();
                speed *= 5.0f;
                // Each step is 5 times acceleration, which falls by 0.02 per update to a floor of
                // 0.2, so steps shrink from 10 to 1 units.
                position += speed * acceleration;
                if (acceleration > 0.0f)
                    acceleration -= 0.02f;
                if (acceleration < 0.2f)
                    acceleration = 0.2f;
                // A squared distance under 100 means within 10 units; state 1 then starts from
                // zero acceleration.
                if (Vector2.DistanceSquared(firstWayPoint, position) < 100.0f)
                {
                    state = 1;
                    acceleration = 0.0f;
                }
                break;
            case 1: // fly to the target player, or to the closest player if there is no target.
                Player closest = Game1.closestPlayer(this);
                // If no player is found, speed keeps its previous direction.
                if (closest != null)
                {
                    speed = ((target == -1) ? closest.getPosition() :
                        Game1.player[target].getPosition()) - position;
                }
                
                speed.Normalize();
                speed *= 5.0f;
                position += speed * acceleration;
                // Ramps up by 0.02 per update until it reaches 1.0, a 5-unit step.
                if (acceleration < 1.0f)
                    acceleration += 0.02f;
                break;
        }
    }
}
}
