/*
 * Draws the battery popup. Each call to setDisplayBatteryPopup grows or shrinks a shared scale by
 * 0.05 depending on the right shoulder button, derives a rotation from it, and queues sprites for
 * the battery holder, the selector and the battery icon through addDataToDisplay. Once the popup
 * is fully open and there is more than one battery, the joystick moves the selection east or west
 * at most once per 120 ms and makes that battery current. Scale and rotation persist between
 * calls, so the popup animates over successive calls, and reset sets both back to zero.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using GenericActionGameDisplay.Data;

namespace GenericActionGameDisplay
{
    /// <summary>
    /// a class that handles the scale and variable clip usage for displaying
    /// the battery popup display on screen..
    /// </summary>
    public class BatteryPopupDisplayManager
    {

        #region member variables
        /// <summary>
        /// Persists between calls, is clamped to 0..1, and is also passed on as the sprite scale.
        /// </summary>
        private float scale = 0.0f;
        private float rotation = 0.0f;
        /// <summary>
        /// It also needs more than one battery to become true.
        /// </summary>
        public bool displayed = false; //set when scale is 1.0
        public int currentDamage; //used by xbox battery icon

        //joy control
        private TimeSpan joyWaitTime = TimeSpan.FromMilliseconds(120);
        /// <summary>
        /// Fraction of joyWaitTime that has passed since the last joystick step; a step is taken
        /// once it exceeds 1.
        /// </summary>
        private double joyChangeProgress = 0;
        #endregion
        /// <summary>
        /// Holder for the sprite record that addDataToDisplay fetches; its first instance is
        /// replaced on the first call.
        /// </summary>
        DisplayDataGameVersion d=new DisplayDataGameVersion();

        /// <summary>
        /// Leaves displayed, currentDamage and the joystick timer untouched.
        /// </summary>
        public void reset()
        {
                scale = 0.0f;
                rotation = 0.0f;
        }

        /// <summary>
        /// Returns false while the battery selector is shown, so the caller overlays its damage
        /// display, and true otherwise.
        /// </summary>
        public bool setDisplayBatteryPopup(bool rightShoulderPad, SpriteDisplayDataManager spriteDM,
            DisplayDataMasterCollection masterCollection, int damage, GamePadControl.direction joyPosition,
            GameTime gameTime, StoryData.CoreSaveData coreSaveData)
        {
            #region reset display to false by default

            displayed = false;

            #endregion

            #region set scale

            // Fully opening or closing takes 20 calls at 0.05 per call.
            if(rightShoulderPad)
                scale+=0.05f;
            else
                scale-=0.05f;

            // The clamp also makes the exact scale == 1.0f test below reachable despite float
            // rounding. Rotation is then 2 - 2*scale, so it is 2 radians when closed and 0 when
            // fully open.
            if (scale > 1.0f)
                scale = 1.0f;
            else if (scale < 0.0f)
                scale = 0.0f;            

            //set rotation off angle from scale
            rotation = 2.0f - scale * 2.0f;

            #endregion

            #region set holder for clip for data retrieval

            // Placeholder; each getClip call below overwrites it through the out parameter.
            DisplayDataClips clip = new DisplayDataClips();
            
            #endregion

            #region display holder
            
            //display holder
            int numberBatteries = coreSaveData.getNumberOfBatteries();

            // Clip 92 is the holder for three batteries and clip 91 the holder for two; no holder
            // is drawn for any other count.
            if (numberBatteries == 3)
            {
                masterCollection.displayLibrary.getClip(92, out clip);
                addDataToDisplay(clip,spriteDM, new Vector2(881, 393));
            }
            else if (numberBatteries == 2)
            {
                masterCollection.displayLibrary.getClip(91, out clip);                
                addDataToDisplay(clip,spriteDM, new Vector2(880, 393));
            }

            #endregion

            #region display inhert color

            int iconNumber=-1;


            // Selection only works when the popup is fully open.
            if (scale == 1.0f)
            {
                //switch batteries with the joy stick
                if (numberBatteries > 1)
                {
                    // Example: with 16 ms frames the progress rises by 16/120, about 0.133, per
                    // call, so it passes 1 on the eighth call and one step is taken.
                    int currentPosition = coreSaveData.currentBattery.getInventoryPosition();

                    //get wait time
                    joyChangeProgress += gameTime.ElapsedGameTime.Milliseconds / joyWaitTime.TotalMilliseconds;

                    //check position of joy stick and reset counter
                    if (joyChangeProgress > 1.0f)
                    {
                        #region set the timer
                        // Reset to zero rather than reduced by 1, so leftover time is dropped.
                        joyChangeProgress = 0;
                        #endregion

                        #region joystick position checking

                        if (joyPosition == GamePadControl.direction.E)
                            currentPosition++;
                        else if (joyPosition == GamePadControl.direction.W)
                            currentPosition--;

                        #endregion

                        #region bounds check
                        // Positions are one-based and clamped to 1..battery count, so pushing east
                        // at the last battery leaves it there.
                        if (currentPosition < 1)
                            currentPosition = 1;
                        else if (currentPosition > coreSaveData.getNumberOfBatteries())
                            currentPosition = coreSaveData.getNumberOfBatteries();
                        #endregion
                    }


                    //set the battery (if need be)
                    if (coreSaveData.currentBattery.getInventoryPosition() != currentPosition)
                        coreSaveData.makeBatteryCurrent(currentPosition);

                    displayed = true;

                    
                    // Clip 87 is the selector, drawn at y 454 with x taken from
                    // getXPositionBattery for the current battery.
                    masterCollection.displayLibrary.getClip(87, out clip);
                    addDataToDisplay(clip,spriteDM, new Vector2(getXPositionBattery(numberBatteries,
                        coreSaveData.currentBattery.getInventoryPosition()), 454));
                    
                    // Refreshed only while the selector is showing.
                    currentDamage = damage;
                }                
            }

            #region battery type
            // The current battery's name picks icon clip 88, 89 or 90; any other name leaves
            // iconNumber at -1, which is still passed to getClip.
            if(coreSaveData.currentBattery.getBatteryName()=="Adams/42")
                iconNumber = 88;
            else if(coreSaveData.currentBattery.getBatteryName()=="Faber-842")
                iconNumber = 89;
            else if(coreSaveData.currentBattery.getBatteryName()=="K.Trout-5")
                iconNumber = 90;
            #endregion

            //set clip with foreground image number.            
            masterCollection.displayLibrary.getClip(iconNumber, out clip);
            addDataToDisplay(clip, spriteDM, new Vector2(880, 396));

            #endregion

            if(displayed)
                return (false); //overlay damage display
            else
                return (true); //allow normal damage display

        }
                

        /// <summary>
        /// Returns the selector x for a one-based position: 857 or 884 for two batteries, 845, 871
        /// or 900 for three; any other combination returns 1.
        /// </summary>
        private float getXPositionBattery(int numberBatteries, int currentPosition)
        {
            //2 or 3 battery icons
            if (numberBatteries == 2)
                switch (currentPosition)
                {
                    case 1:
                        return 857;
                    case 2:
                        return 884;
                }
            else if(numberBatteries==3)
                switch (currentPosition)
                {
                    case 1:
                        return 845;
                    case 2:
                        return 871;
                    case 3:
                        return 900;
                }

            //some sort of error, a position that doesn't exist
            return 1;
        }

        /// <summary>
        /// Takes the next free sprite record from spriteDM and fills it from clip. Every piece gets
        /// the popup's shared rotation and scale, and its depth is 0.81 plus the clip's own offset.
        /// Position is basePosition plus the clip offset, so (880, 396) with an offset of (4, -2)
        /// gives (884, 394).
        /// </summary>
        private void addDataToDisplay(DisplayDataClips clip, SpriteDisplayDataManager spriteDM, Vector2 basePosition)
        {
            #region use properties to set data of foreground display
            //receiving SpriteData
            d = spriteDM.getNextAvailableDisplay();
            d.textureName = clip.myTextureMapName;  
            //real position determined by orgin point on graphic, set graphic's orgin properly and
            //add changeable base coordinates with offset included.
            d.position = basePosition + clip.position;
            d.baseImageName = clip.baseImageName;
            d.currentFrame = clip.currentFrameNumber;
            d.myColor = clip.myColor;
            d.rotation = rotation;
            d.origin = clip.origin;
            d.scale = scale;
            d.depth = 0.81f + clip.depthOffset;
            #endregion
        }
    }
}
