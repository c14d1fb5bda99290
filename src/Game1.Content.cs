/*
 * Loads the game's textures and creates its audio engine through the shared content manager, and
 * releases them again on unload. LoadContent and UnloadContent pass true to their boolean
 * variants, so the full load and unload paths run. Play counts calls in the static soundsThisFrame
 * field and fetches cues from the static soundBank. stopAllVibrations turns off rumble on every
 * gamepad slot.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using System.Xml.Serialization;

namespace Fittest
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Load your graphics content.
        /// </summary>
        protected override void LoadContent() { LoadGraphicsContent(true); }

        protected void LoadGraphicsContent(bool loadAllContent)
        {
            // Nothing is loaded unless the flag is true.
            if (loadAllContent)
            {
                mSpriteBatch = new SpriteBatch(graphics.GraphicsDevice);

                ContentManager contentManager = content;

                mShield = contentManager.Load<Texture2D>("Content/shield");
                mMenuBackground = contentManager.Load<Texture2D>("Content/menu");
                mGauge = contentManager.Load<Texture2D>("Content/gauge");
                mEscudo = contentManager.Load<Texture2D>("Content/escudo");
                mLineaArriba = contentManager.Load<Texture2D>("Content/oarriba");
                mLineaAbjo = contentManager.Load<Texture2D>("Content/oabajo");
                mCirculo = contentManager.Load<Texture2D>("Content/circulito");
                mLineaMenu = contentManager.Load<Texture2D>("Content/linea");
                mTextFont = contentManager.Load<Texture2D>("Content/font");
                logo = contentManager.Load<Texture2D>("Content/Fittest");
                logo2 = contentManager.Load<Texture2D>("Content/Fittest2");


                audioEngine = new AudioEngine("Content/Fittest.xgs");
            }
        }

        /// <summary>
        /// Unload your graphics content.
        /// </summary>
        protected override void UnloadContent() { UnloadGraphicsContent(true); }

        protected void UnloadGraphicsContent(bool unloadAllContent)
        {
            if (unloadAllContent)
            {
                // This releases every asset loaded through this content manager at once, so the
                // textures loaded above must not be drawn afterwards.
                content.Unload();
            }
        }


        public static void Play(String cueName) 
        { 
        
        soundsThisFrame++;

        // The counter goes up even on skipped calls, so starting from zero, the fifth and later
        // calls play nothing.
        if (soundsThisFrame > 4)
        {
            return;
        }

        Cue cue = null;
        // If getting or playing the named cue throws, the catch plays "Fittest Menu Direction"
        // instead, and an exception thrown there is not caught.
        try
        {
            cue = soundBank.GetCue(cueName);
            cue.Play();
        }
        catch { cue = soundBank.GetCue("Fittest Menu Direction"); cue.Play(); } 
        }



        /// <summary>
        /// Immediate stops the cue at once instead of letting it finish its release.
        /// </summary>
        public static void Stop(Cue cue) { cue.Stop(AudioStopOptions.Immediate); }

        public void stopAllVibrations()
        {
            // Sets both motors to zero for slots 0 to 3, passing each through getGamePadIndex.
            for (int i = 0; i < 4; i++)
            {
                GamePad.SetVibration(getGamePadIndex(i), 0, 0);
            }
        }
       

    }
}
