/*
 * Shows a damage selector that zooms in while the left shoulder pad is held and shrinks when it is
 * released; once the selector is fully open, the stick picks a damage value. setDisplayGunPopup
 * draws the panel and marker on each call through addDataToDisplay, which applies this manager's
 * own scale and rotation to every clip, and stores the chosen value in currentDamage.
 */
using System;
using Microsoft.Xna.Framework;

using Particles2DPipelineSample;

namespace GenericActionGameDisplay
{
    public class GunPopupDisplayManager
    {
        private float scale = 0.0f;
        private float rotation = 0;
        public bool displayed = false;
        public int currentDamage;
        private TimeSpan joyWaitTime = TimeSpan.FromMilliseconds(120);
        private double joyChangeProgress = 0.0f;

        private DisplayDataGameVersion d = new DisplayDataGameVersion();

        private GenericActionGameDisplay.Data.DisplayDataClips clip = new GenericActionGameDisplay.Data.DisplayDataClips();

        public void reset()
        {
            scale = 0.0f;
            rotation = 0.0f;
        }

        /// <summary>
        /// Returns false while the selector is fully open and true otherwise; damage is passed by
        /// value, so the chosen value is read from currentDamage.
        /// </summary>
        public bool setDisplayGunPopup(bool leftShoulderPad, SpriteDisplayDataManager spriteDM, GenericActionGameDisplay.Data.DisplayDataMasterCollection masterCollection, int damage, GamePadControl.direction joyPosition, GameTime gameTime)
        {
            displayed = false;
            if (leftShoulderPad)
                scale += 0.05f;
            else
                scale -= 0.05f;

            if (scale > 1)
                scale = 1;
            else if (scale < 0)
                scale = 0;

            // Rotation shrinks as the selector opens: scale 0 gives 2, 0.5 gives 1, and 1 gives 0.
            rotation = 2.0f - (scale * 2);

            masterCollection.displayLibrary.getClip(86, out clip);
            addDataToDisplay(clip, spriteDM, new Vector2(400, 400));

            int damageX = -1;

            if (scale == 1)
            {
                joyChangeProgress += gameTime.ElapsedGameTime.Milliseconds / joyWaitTime.TotalMilliseconds;

                // E and W step damage by 20 once per 120 ms of accumulated time, clamped to 20 to
                // 80, so 80 plus E stays 80.
                if (joyChangeProgress > 1)
                {
                    joyChangeProgress = 0;

                    if (joyPosition == GamePadControl.direction.E)
                        damage += 20;
                    else if (joyPosition == GamePadControl.direction.W)
                        damage -= 20;

                    if (damage > 80)
                        damage = 80;

                    if (damage < 20)
                        damage = 20;
                }

                // Only 20, 40, 60 and 80 have a marker x; any other value, such as 50, leaves
                // damageX at -1.
                switch (damage)
                {
                    case 20:
                        damageX = 316;
                        break;
                    case 40:
                        damageX = 365;
                        break;
                    case 60:
                        damageX = 414;
                        break;
                    case 80:
                        damageX = 463;
                        break;
                }

                displayed = true;
                masterCollection.displayLibrary.getClip(87, out clip);
                addDataToDisplay(clip, spriteDM, new Vector2(damageX, 465));

                currentDamage = damage;
            }

            if (displayed)
                return false;
            else
                return true;
        }

        private void addDataToDisplay(GenericActionGameDisplay.Data.DisplayDataClips clip, SpriteDisplayDataManager spriteDM, Vector2 basePosition)
        {
            d = spriteDM.getNextAvailableDisplay();


            d.currentFrame = clip.currentFrameNumber;
            d.textureName = clip.myTextureMapName;
            d.position = basePosition + clip.position;
            d.baseImageName = clip.baseImageName;
            d.myColor = clip.myColor;
            // Uses the manager's scale and rotation instead of the clip's, so the panel and marker
            // zoom together.
            d.rotation = rotation;
            d.origin = clip.origin;
            d.scale = scale;
            d.depth = 0.81f + clip.depthOffset;
        }


    }
}
