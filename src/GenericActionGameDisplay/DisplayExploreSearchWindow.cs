/*
 * Builds the sprite entries for an explore screen's popups: a search-result window, a zooming
 * popup with a continue button, an examine menu and a three-ring power puzzle. Each setDisplay
 * method advances its own animations by one fixed step per call. Each fetches clips from the
 * master collection's display library into the shared clip field and passes them to
 * addDataToDisplay, which fills the next free entry from the sprite manager. The examine menu and
 * the power puzzle share currentPosition and joyChangeProgress, and rest() puts both back to their
 * starting values. Results of the power puzzle are read after setDisplayPower through
 * isPowerComplete and the two getVideoTransition methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

using Particles2DPipelineSample;


namespace GenericActionGameDisplay
{
    public class DisplayExploreSearchWindow
    {

        /// <summary>
        /// 1-based cursor shared by the examine menu, where rows move with N/S, and the power
        /// puzzle, where rings move with E/W; it is compared with ring order values and mapped to
        /// the choice letters A, B and C.
        /// </summary>
        private int currentPosition = 1;
        /// <summary>
        /// Frame index for the animated "found" message; it counts 0 to 20 once and then cycles
        /// from 5 to 20.
        /// </summary>
        private int searchResultCounter = 0;

        /// <summary>
        /// The stick must be held for this much accumulated time before the cursor moves one step.
        /// </summary>
        private TimeSpan joyWaitTime = TimeSpan.FromMilliseconds(120);
        /// <summary>
        /// Fraction of joyWaitTime built up so far; it is not cleared when the stick is released,
        /// so a partial wait carries over, and both menus share it.
        /// </summary>
        private double joyChangeProgress = 0.0f;

        /// <summary>
        /// Alpha for the pulsing cursor; it starts on a multiple of 5 and moves in steps of 5, so
        /// it stays within 0 to 255.
        /// </summary>
        private byte alphaPulse = 100;
        int pulseIncrement = 5;
        public bool isVideoStopped = false;

        /// <summary>
        /// Next story id once every power ring is on, otherwise -1; setDisplayPower recomputes it
        /// on each call.
        /// </summary>
        private int powerNextStoryID = -1;
        /// <summary>
        /// Transition video ids copied from the order-1 ring on completion; they keep their last
        /// values between calls.
        /// </summary>
        private int video1 = -1;
        private int video2 = -1;
        private int pauseCounter = 0;

        private float scale = 0.0f;
        float rotation = 3;

        /// <summary>
        /// Scratch clip that each getClip call overwrites; addDataToDisplay reads it before the
        /// next fetch.
        /// </summary>
        private GenericActionGameDisplay.Data.DisplayDataClips clip = new GenericActionGameDisplay.Data.DisplayDataClips();

        private DisplayDataGameVersion d = new DisplayDataGameVersion();
        private string clipName = "";
        private Vector2 basePosition = Vector2.Zero;

        private int powerConsumption = 0;
        private bool isFinished = false;
        private int ringCount = 0;

        private bool offThenOn = false;
        private bool wasOff = false;

        /// <summary>
        /// Resets the cursor, stick progress, found-message animation and popup zoom; alphaPulse,
        /// isVideoStopped and the power results are left unchanged.
        /// </summary>
        public void rest()
        {
            currentPosition = 1;
            joyChangeProgress = 0.0f;
            searchResultCounter = 0;
            pauseCounter = 0;
            scale = 0.0f;
            rotation = 3.0f;
        }

        /// <summary>
        /// setDisplayPower draws rings and reads input only while this flag is set.
        /// </summary>
        public void videoStopped()
        {
            isVideoStopped = true;
        }

        public void videoReset()
        {
            isVideoStopped = false;
        }

        public void setDisplaySearchResults(SpriteDisplayDataManager spriteDM, GenericActionGameDisplay.Data.DisplayDataMasterCollection masterCollection, SearchResultData.Data data)
        {
            // Reverses direction when the next step would leave 0 to 255; at 255 the next step
            // would give 260, so the increment flips to -5 and alpha moves to 250.
            if (alphaPulse + pulseIncrement > 255)
                pulseIncrement = -5;
            else if (alphaPulse + pulseIncrement < 0)
                pulseIncrement = 5;

            // In the default unchecked context, (byte)-5 is 251 and byte addition wraps modulo
            // 256, so adding it lowers alpha by 5.
            alphaPulse += (byte)pulseIncrement;


            // char white picture / ring of fire
            masterCollection.displayLibrary.getClip(63, out clip);
            addDataToDisplay(clip, spriteDM, new Vector2(419, 214));


            // unknown character blue mask
            masterCollection.displayLibrary.getClip(52, out clip);
            addDataToDisplay(clip, spriteDM, new Vector2(419, 315));

            // found character white masked picture
            masterCollection.displayLibrary.getClip(65, out clip);
            addDataToDisplay(clip, spriteDM, new Vector2(425, 261));

            // unknown character message
            masterCollection.displayLibrary.getClip(53, out clip);
            addDataToDisplay(clip, spriteDM, new Vector2(418, 315));

            // Only frag results get the animated found message; other types show just the four
            // background layers.
            if (data.type == SearchResultData.Data.SearchType.frag)
            {
                // "found" message
                masterCollection.displayLibrary.getClip(85, out clip);
                // The frame is set on the fetched clip before it is copied, so the counter drives
                // which frame is shown.
                clip.currentFrameNumber = searchResultCounter;
                addDataToDisplay(clip, spriteDM, new Vector2(578, 296));

                // Each frame is held for four calls: pauseCounter counts 1, 2, 3, 4, and on
                // reaching 4 it resets and searchResultCounter advances.
                pauseCounter++;
                if (pauseCounter > 3)
                {
                    pauseCounter = 0;
                    searchResultCounter++;
                    // After frame 20 the animation restarts at 5 rather than 0, so frames 0 to 4
                    // play only once.
                    if (searchResultCounter > 20)
                        searchResultCounter = 5;
                }
            }
        }

        /// <summary>
        /// Grows a popup from nothing to full size around origin at screen point (640, 360), then
        /// adds a continue button at buttonPosition.
        /// </summary>
        public void setDisplayPopup(SpriteDisplayDataManager spriteDM, string clipName, string textureName, Vector2 origin, Vector2 buttonPosition)
        {
            GenericActionGameDisplay.Data.DisplayDataClips localClip = new GenericActionGameDisplay.Data.DisplayDataClips();

            // Scale rises by 0.05 per call and is snapped to exactly 1 only on the call after it
            // reaches or passes 1, so it can briefly exceed 1 by less than 0.05.
            if (scale < 1)
                scale += 0.05f;
            else
                scale = 1;

            // Rotation unwinds as the popup grows: scale 0 gives -3, 0.5 gives -1.5, and 1 gives
            // 0.
            rotation = (1.0f - scale) * -3;

            localClip.baseImageName = clipName;
            localClip.myTextureMapName = textureName;
            localClip.position = new Vector2(640, 360);
            localClip.origin = origin;
            localClip.scale = scale;
            localClip.rotation = rotation;
            addDataToDisplay(localClip, spriteDM, new Vector2(0, 0));


            // hard coded numbers present
            if (scale == 1)
            {
                // The button appears only after the zoom has settled at exactly 1; a fresh clip is
                // used so none of the popup's scale or rotation carries over.
                localClip = new GenericActionGameDisplay.Data.DisplayDataClips();
                localClip.baseImageName = "PopUp_ContinueButton";
                localClip.myTextureMapName = textureName;
                localClip.position = buttonPosition;
                localClip.origin = Vector2.Zero;
                // Gives the button depth 0.81 + 0.01 = 0.82 in addDataToDisplay.
                localClip.depthOffset = 0.01f;
                // An id other than 61, so the button keeps its own colour instead of the pulsing
                // alpha.
                localClip.uniqueClipId = 578;
                addDataToDisplay(localClip, spriteDM, new Vector2(0, 0));
            }
        }

        /// <summary>
        /// Draws the examine menu at base (416, 200) and lets either stick move the cursor among up
        /// to three rows.
        /// </summary>
        public void setDisplayExamine(SpriteDisplayDataManager spriteDM, StoryData.ExamineData examineData, GenericActionGameDisplay.Data.DisplayDataMasterCollection masterCollection, GamePadControl.direction joyLeftDirection, GamePadControl.direction joyRightDirection, GameTime gameTime)
        {
            if (alphaPulse + pulseIncrement > 255)
                pulseIncrement = -5;
            else if (alphaPulse + pulseIncrement < 0)
                pulseIncrement = 5;

            alphaPulse += (byte)pulseIncrement;

            basePosition = new Vector2(416, 200);
            // window

            masterCollection.displayLibrary.getClip(63, out clip);
            addDataToDisplay(clip, spriteDM, basePosition);

            // mask for the unknown character

            masterCollection.displayLibrary.getClip(52, out clip);
            addDataToDisplay(clip, spriteDM, basePosition);

            // choice 1

            masterCollection.displayLibrary.getClip(56, out clip);
            addDataToDisplay(clip, spriteDM, basePosition);

            // choice 2

            masterCollection.displayLibrary.getClip(57, out clip);
            addDataToDisplay(clip, spriteDM, basePosition);

            // message
            masterCollection.displayLibrary.getClip(53, out clip);
            addDataToDisplay(clip, spriteDM, basePosition);

            // The cursor moves 27 units per row, so row 2 adds 27 and row 3 adds 54 to Y; the row
            // count depends on which choice holds Exit.
            basePosition.Y += joyDirectionBasePosition(joyLeftDirection, joyRightDirection, gameTime, getExamineCount(examineData));

            // cursor
            masterCollection.displayLibrary.getClip(61, out clip);
            addDataToDisplay(clip, spriteDM, basePosition);
        }

        /// <summary>
        /// Returns this call's power draw: 10 for any pull on a spinning ring, 500 for a pull above
        /// 0.5 on a still ring, and 0 for no pull or a light pull on a still ring.
        /// </summary>
        public int setDisplayPower(SpriteDisplayDataManager spriteDM, List<StoryData.PowerData> powerDataList, GenericActionGameDisplay.Data.DisplayDataMasterCollection masterCollection, GamePadControl myGamePad, GameTime gameTime, SoundEffectsManager soundEM)
        {
            // isFinished starts true and is cleared by any ring that is off; with an empty list it
            // stays true.
            powerConsumption = 0;
            isFinished = true;

            if (isVideoStopped)
            {
                if (alphaPulse + pulseIncrement > 255)
                    pulseIncrement = -5;
                else if (alphaPulse + pulseIncrement < 0)
                    pulseIncrement = 5;

                alphaPulse += (byte)pulseIncrement;


                // The cursor moves left and right across as many positions as there are rings,
                // wrapping at both ends.
                ringCount = powerDataList.Count();
                joyDirectionBasePositionPower(myGamePad.joyLeftDirection, myGamePad.joyRightDirection, gameTime, ringCount);



                offThenOn = true;
                wasOff = false;
                foreach (StoryData.PowerData localData in powerDataList)
                {
                    wasOff = false;

                    // This check runs before the colour check, so a ring with an unknown colour
                    // still blocks completion even though it is never drawn.
                    if (!localData.isOn)
                    {
                        isFinished = false;
                    }

                    if (getPowerClipId(localData.colorType) == -1)
                        continue;

                    // Records the state before addPower runs, so the beep below fires only when
                    // isOn was false at the start of this iteration and true by the light check.
                    if (!localData.isOn)
                        wasOff = true;

                    // The selected ring uses the clip id after its colour's base id and is placed
                    // at the cursor's slot.
                    if (localData.order == currentPosition)
                    {
                        masterCollection.displayLibrary.getClip(getPowerClipId(localData.colorType) + 1, out clip);
                        clip.position = getPosition(currentPosition);

                        // The right trigger wins when both are pulled; the amount added is 0.001
                        // times the pull, so a 0.8 pull adds 0.0008, and the left trigger uses the
                        // same direction with a negative amount.
                        if (myGamePad.rightTrigger > 0.001f)
                        {
                            if (localData.isItSpinning())
                                powerConsumption = 10;
                            else if (myGamePad.rightTrigger > 0.5f)
                            {
                                powerConsumption = 500;
                                soundEM.addSFX("ArcadeAction5", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                            }

                            localData.addPower(StoryData.PowerData.direction.ClockWise, 0.001f * myGamePad.rightTrigger);
                        }
                        else if (myGamePad.leftTrigger > 0.001f)
                        {
                            if (localData.isItSpinning())
                                powerConsumption = 10;
                            else if (myGamePad.leftTrigger > 0.5f)
                            {
                                powerConsumption = 500;
                                soundEM.addSFX("ArcadeAction5", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                            }

                            localData.addPower(StoryData.PowerData.direction.ClockWise, -0.001f * myGamePad.leftTrigger);
                        }
                    }
                    else
                    {
                        masterCollection.displayLibrary.getClip(getPowerClipId(localData.colorType), out clip);
                        clip.position = getPosition(localData.order);
                    }

                    // Scale is set to 1 and rotation is taken from the ring before copying, so the
                    // drawn ring follows the ring's current angle.
                    clip.scale = 1;
                    clip.rotation = localData.getRoation();
                    addDataToDisplay(clip, spriteDM, Vector2.Zero);

                    // The loop sound is chosen by ring order: 1 and 2 have their own names, and
                    // any other order uses the right-hand name; the ring's current volume is
                    // passed along.
                    if (localData.isItSpinning())
                    {
                        if (localData.order == 1)
                            soundEM.addSFXFloat("spinLeft", localData.currentVolume, true);
                        else if (localData.order == 2)
                            soundEM.addSFXFloat("spinCenter", localData.currentVolume, true);
                        else
                            soundEM.addSFXFloat("spinRight", localData.currentVolume, true);
                    }

                    if (localData.isOn)
                    {
                        if (wasOff)
                        {
                            soundEM.addSFX("Arcade Beep 03", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                        }

                        // The light is drawn at the ring's slot; its colour is valid here because
                        // rings with unknown colours were skipped above.
                        masterCollection.displayLibrary.getClip(getPowerLightId(localData.colorType), out clip);
                        clip.position = getPosition(localData.order);
                        addDataToDisplay(clip, spriteDM, Vector2.Zero);
                    }
                }
            }

            // Cleared on every call, so a result is reported only while all rings stay on and the
            // video flag is set.
            powerNextStoryID = -1;
            if (isFinished && isVideoStopped)
            {
                // On completion the cursor returns to the first ring, and the result comes from
                // the first ring with order 1; if no ring has order 1, the id stays -1 and the
                // video ids keep their old values.
                currentPosition = 1;

                foreach (StoryData.PowerData localData in powerDataList)
                {
                    if (localData.order == 1)
                    {
                        powerNextStoryID = localData.nextStoryId;

                        video1 = localData.videoIdTransitionA;
                        video2 = localData.videoIdTransitionB;
                        break;
                    }
                }
            }

            return powerConsumption;
        }

        /// <summary>
        /// Returns -1 until setDisplayPower finds every ring on, then returns the next story id.
        /// </summary>
        public int isPowerComplete()
        {
            return powerNextStoryID;
        }

        public int getVideoTransitionA()
        {
            return video1;
        }

        public int getVideoTransitionB()
        {
            return video2;
        }

        /// <summary>
        /// Screen slots for ring orders 1 to 3, with the centre slot 50 units higher than the
        /// sides; any other order lands at the origin.
        /// </summary>
        private Vector2 getPosition(int order)
        {
            switch (order)
            {
                case 1:
                    return new Vector2(400, 250);
                case 2:
                    return new Vector2(640, 200);
                case 3:
                    return new Vector2(880, 250);
                default:
                    return Vector2.Zero;
            }
        }

        /// <summary>
        /// Base clip id for each ring colour, with the selected version at the next id; -1 marks
        /// colours that are not drawn.
        /// </summary>
        private int getPowerClipId(StoryData.PowerData.color color)
        {
            switch (color)
            {
                case StoryData.PowerData.color.Orange:
                    return 69;
                case StoryData.PowerData.color.Blue:
                    return 71;
                case StoryData.PowerData.color.Green:
                    return 73;
                case StoryData.PowerData.color.Purple:
                    return 75;
                case StoryData.PowerData.color.Black:
                    return 77;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Light clip id for each colour; it is reached only for colours that getPowerClipId
        /// accepts.
        /// </summary>
        private int getPowerLightId(StoryData.PowerData.color color)
        {
            switch (color)
            {
                case StoryData.PowerData.color.Orange:
                    return 79;
                case StoryData.PowerData.color.Blue:
                    return 80;
                case StoryData.PowerData.color.Green:
                    return 81;
                case StoryData.PowerData.color.Purple:
                    return 83;
                case StoryData.PowerData.color.Black:
                    return 82;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// The row count depends on where Exit appears: "Exit" in ChoiceC gives 3, "Exit" or "Exit
        /// Room" in ChoiceB gives 2, and anything else gives 1, which keeps the cursor on row 1.
        /// </summary>
        private int getExamineCount(StoryData.ExamineData examineData)
        {
            if (examineData.ChoiceC == "Exit")
                return 3;
            else if (examineData.ChoiceB == "Exit" || examineData.ChoiceB == "Exit Room")
                return 2;
            else
                return 1;
        }

        /// <summary>
        /// Any position other than 1 or 2, including 3, gives C.
        /// </summary>
        public string getCurrentChoice()
        {
            switch (currentPosition)
            {
                case 1:
                    return "A";
                case 2:
                    return "B";
                default:
                    return "C";
            }
        }

        /// <summary>
        /// Only E and W count, and the left stick is checked before the right; with 16 ms frames,
        /// progress grows by 16/120 ≈ 0.13 per frame and passes 1 on the eighth frame, about 128
        /// ms.
        /// </summary>
        private float joyDirectionBasePositionPower(GamePadControl.direction ld, GamePadControl.direction rd, GameTime gameTime, int count)
        {
            if ((ld == GamePadControl.direction.E) || (ld == GamePadControl.direction.W))
            {
                // Milliseconds is the integer millisecond part of the elapsed time; dividing it by
                // the double TotalMilliseconds gives a fractional step.
                joyChangeProgress += gameTime.ElapsedGameTime.Milliseconds / joyWaitTime.TotalMilliseconds;

                if (joyChangeProgress > 1)
                {
                    joyChangeProgress = 0;
                    updatePowerChoiceSelection(ld, count);
                }
            }
            else if ((rd == GamePadControl.direction.E) || (rd == GamePadControl.direction.W))
            {
                joyChangeProgress += gameTime.ElapsedGameTime.Milliseconds / joyWaitTime.TotalMilliseconds;

                if (joyChangeProgress > 1)
                {
                    joyChangeProgress = 0;
                    updatePowerChoiceSelection(rd, count);
                }
            }

            if (currentPosition == 2)
                return 27;
            else if (currentPosition == 3)
                return 54;
            else
                return 0.0f;
        }

        /// <summary>
        /// Uses the same timing as the power version but for N and S, and returns the cursor's Y
        /// offset of 0, 27 or 54.
        /// </summary>
        private float joyDirectionBasePosition(GamePadControl.direction ld, GamePadControl.direction rd, GameTime gameTime, int count)
        {
            if ((ld == GamePadControl.direction.N) || (ld == GamePadControl.direction.S))
            {
                joyChangeProgress += gameTime.ElapsedGameTime.Milliseconds / joyWaitTime.TotalMilliseconds;

                if (joyChangeProgress > 1)
                {
                    joyChangeProgress = 0;
                    updateChoiceSelection(ld, count);
                }
            }
            else if ((rd == GamePadControl.direction.N) || (rd == GamePadControl.direction.S))
            {
                joyChangeProgress += gameTime.ElapsedGameTime.Milliseconds / joyWaitTime.TotalMilliseconds;

                if (joyChangeProgress > 1)
                {
                    joyChangeProgress = 0;
                    updateChoiceSelection(rd, count);
                }
            }

            if (currentPosition == 2)
                return 27;
            else if (currentPosition == 3)
                return 54;
            else
                return 0.0f;
        }

        /// <summary>
        /// S moves down and N moves up, wrapping: with count 3, S from 3 gives 1 and N from 1 gives
        /// 3.
        /// </summary>
        private void updateChoiceSelection(GamePadControl.direction d, int count)
        {
            if (d == GamePadControl.direction.S)
            {
                currentPosition++;
                if (currentPosition > count)
                    currentPosition = 1;
            }
            else if (d == GamePadControl.direction.N)
            {
                currentPosition--;
                if (currentPosition < 1)
                    currentPosition = count;
            }
        }

        /// <summary>
        /// E moves right and W moves left with the same wraparound; with count 0, W sets the
        /// position to 0.
        /// </summary>
        private void updatePowerChoiceSelection(GamePadControl.direction d, int count)
        {
            if (d == GamePadControl.direction.E)
            {
                currentPosition++;
                if (currentPosition > count)
                    currentPosition = 1;
            }
            else if (d == GamePadControl.direction.W)
            {
                currentPosition--;
                if (currentPosition < 1)
                    currentPosition = count;
            }
        }

        /// <summary>
        /// Copies a clip into the next free display entry from spriteDM, adding basePosition to the
        /// clip's own position.
        /// </summary>
        private void addDataToDisplay(GenericActionGameDisplay.Data.DisplayDataClips clip, SpriteDisplayDataManager spriteDM, Vector2 basePosition)
        {
            d = spriteDM.getNextAvailableDisplay();

            d.baseImageName = clip.baseImageName;
            d.currentFrame = clip.currentFrameNumber;
            d.textureName = clip.myTextureMapName;
            d.position = basePosition + clip.position;
            d.myColor = clip.myColor;

            // Only clips with uniqueClipId 61 get the pulsing alpha; every other clip keeps its
            // stored colour.
            if (clip.uniqueClipId == 61)
                d.myColor.A = alphaPulse;

            d.rotation = clip.rotation;
            d.origin = clip.origin;
            d.scale = clip.scale;
            // Depth is 0.81 plus the clip's own offset.
            d.depth = 0.81f + clip.depthOffset;
        }

    }
}
