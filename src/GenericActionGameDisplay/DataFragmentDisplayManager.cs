/*
 * Runs the screen where the player reorders three data fragments and assembles them: reset picks a
 * collected data record by id, then update is called once per frame and moves a state machine from
 * Starting through Confirm, TextFadeOut, Joined and Spin to Complete. Every frame it queues
 * sprites through SpriteDisplayDataManager and appends entries to spriteTextList, so the whole
 * picture is rebuilt on each call. Moving the cursor swaps the fragments' currentOrder values, and
 * in Complete checkOrder compares them with correctOrder to unlock the record or remove it from
 * coreData. progressA, progressB and the textA/textB/textC counters are shared by the states and
 * reset at some transitions.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using GenericActionGameDisplay.Data;
using static GenericActionGameDisplay.DrawableGameComponentMenuSystem;
using StoryData;

namespace GenericActionGameDisplay
{
    class DataFragmentDisplayManager
    {
        enum DisplayState
        {
            Starting,
            Confirm,
            TextFadeOut,
            Lower,
            Joined,
            Spin,
            Complete
        }

        DisplayState currentState = DisplayState.Starting;

        /// <summary>
        /// Set to true only while in Starting; every later state sets it to false, and Complete
        /// leaves it as Spin set it.
        /// </summary>
        public bool isOKToExit = false;

        public List<spriteText> spriteTextList = new List<spriteText>();
        public CoreSaveData coreData = new CoreSaveData();

        StoryData.CoreSaveData.userDataCollected currentData = 
            new StoryData.CoreSaveData.userDataCollected();

        DisplayDataGameVersion d = new DisplayDataGameVersion();
        public List<DisplayDataGameVersion> displayList = new List<DisplayDataGameVersion>(); 

        /// <summary>
        /// Fraction of the current timed animation done, advanced by elapsed milliseconds divided
        /// by progressATimeSpan; Starting runs it up to 1.5, while the other phases clamp it at 1.
        /// </summary>
        double progressA = 0;
        TimeSpan progressATimeSpan = TimeSpan.FromMilliseconds(400);

        public int videoId = -1;

        /// <summary>
        /// Counts of revealed characters for the pieces at orders 1, 2 and 3, capped at 200; textA
        /// also drives the erasing in the later phases.
        /// </summary>
        int textA = 0;
        int textB = 0;
        int textC = 0;

        /// <summary>
        /// Cursor position from 1 to 3; it matches the currentOrder of the highlighted fragment.
        /// </summary>
        public int currentSelection = 1;

        double progressB = 0;
        TimeSpan progressBTimeSpan = TimeSpan.FromMilliseconds(10);

        Color colorA = Color.White;
        Color colorB = Color.White;
        Color colorC = Color.White;

        bool isDataSuccess = false;

        public bool isComplete = false;

        bool playedCheckOrder = false;

        /// <summary>
        /// Picks the record with this dataId from coreData.dataList. The outer loop has no break,
        /// so if several records match, the last one wins. If none matches, currentData and videoId
        /// keep their previous values. The timers are set to 1000 ms for progressA and 1 ms for
        /// progressB.
        /// </summary>
        public void reset(int currentDataId)
        {
            foreach (CoreSaveData.userDataCollected d in coreData.dataList)
            {
                if (d.dataId == currentDataId)
                {
                    currentData = d;
                    foreach (DataFragmentData ds in currentData.fragmentList)
                    {
                        // Takes only the first fragment's unlockRefId.
                        videoId = ds.unlockRefId;
                        break;
                    }
                }
            }

            currentState = DisplayState.Starting;
            progressA = 0;
            progressATimeSpan = TimeSpan.FromMilliseconds(1000);
            progressB = 0;
            progressBTimeSpan = TimeSpan.FromMilliseconds(1);
            textA = 0;
            textB = 0;
            textC = 0;
            currentSelection = 1;
        }

        /// <summary>
        /// Returns the dataId of the first record with this examId, or -1 if no record matches.
        /// </summary>
        public int getDataIdFromExam(int examId)
        {
            foreach(CoreSaveData.userDataCollected d in coreData.dataList)
            {
                if (d.examId == examId)
                {
                        return d.dataId;
                    
                }
            }
            return -1; //Not found
        }

        /// <summary>
        /// Advances one frame and returns the cursor position. isComplete is cleared at the start
        /// of each call, so it is true only on the frame when A or B is pressed in Complete.
        /// </summary>
        public int update(GameTime gameTime, int dataMove, bool AButtonPressed, 
            bool BButtonPressed, SoundEffectsManager soundEM, SpriteDisplayDataManager spriteDM)
        {
            isComplete = false;
            switch (currentState)
            {
                //****************************************
                //START STATE
                case DisplayState.Starting:

                    isOKToExit = true;

                    updateDataMove(dataMove);

                    starting(gameTime, spriteDM);

                    // Assembly is only reachable from Starting through Confirm, so a second press
                    // is needed.
                    if (AButtonPressed)
                    {
                        currentState = DisplayState.Confirm;
                    }

                    break;

                //****************************************
                //CONFIRM
                case DisplayState.Confirm:

                    isOKToExit = false;

                    addDisplayPlusColor("ConfirmData", "UI", new Vector2(374, 170), Vector2.Zero, 0f, 1f, .95f, Color.White, spriteDM);
                    // Phase 0 draws the pieces at rest with their typed text, under the
                    // confirmation image.
                    textFadeOut(gameTime, 0, soundEM,spriteDM);

                    if (AButtonPressed)
                    {
                        currentState = DisplayState.TextFadeOut;
                        // Resetting the counters to 0 lets textDrawProgressBackwards start
                        // blanking from the first character.
                        textA = 0;
                        textB = 0;
                        textC = 0;
                        progressA = 0;
                    }
                    else if (BButtonPressed)
                    {
                        currentState = DisplayState.Starting;
                    }
                    break;

                //****************************************
                //TEXTFADEOUT
                case DisplayState.TextFadeOut:

                    isOKToExit = false;

                    textFadeOut(gameTime, 1, soundEM,spriteDM);

                    break;

                //****************************************
                //JOINED
                case DisplayState.Joined:

                    isOKToExit = false;

                    textFadeOut(gameTime, 2, soundEM,spriteDM);

                    break;

                //****************************************
                //SPIN
                case DisplayState.Spin:

                    isOKToExit = false;

                    textFadeOut(gameTime, 3, soundEM, spriteDM);

                    // Clearing this each Spin frame lets checkOrder play its sound once when
                    // Complete begins.
                    playedCheckOrder = false;

                    break;

                //****************************************
                //COMPLETE
                case DisplayState.Complete:
                    checkOrder(soundEM,spriteDM);
                    // Both operands are plain bools, so the non-short-circuit | gives the same
                    // result as ||.
                    if (AButtonPressed | BButtonPressed)
                        isComplete = true;
                    break;
            }

            return currentSelection;
        }

        /// <summary>
        /// Keeps the cursor within 1 to 3. The order swap runs before the cursor changes, because
        /// the swap helpers read the old currentSelection. Example: cursor 1 and dataMove 1 give
        /// fragment order 1 → 2 and order 2 → 1, then cursor 2, so the selected piece moves with
        /// the cursor.
        /// </summary>
        private void updateDataMove(int dataMove)
        {
            if (dataMove != 0)
            {
                if (currentSelection == 3 && dataMove == 1)
                {
                    //Do Nothing
                }
                else if (currentSelection == 1 && dataMove == -1)
                {
                    //Do Nothing
                }
                else
                {
                    if (dataMove == 1)
                    {
                        updateOrderUp();
                        currentSelection++;
                    }
                    else if (dataMove == -1)
                    {
                        updateOrderDown();
                        currentSelection--;
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the fragment at the cursor with the one just after it. The else-if means each
        /// fragment is tested once, against its value before the loop changed it.
        /// </summary>
        private void updateOrderUp()
        {
            foreach (DataFragmentData d in currentData.fragmentList)
            {
                if (d.currentOrder == currentSelection)
                    d.currentOrder++;
                else if (d.currentOrder == currentSelection + 1)
                    d.currentOrder--;
            }
        }

        private void updateOrderDown()
        {
            foreach (DataFragmentData d in currentData.fragmentList)
            {
                if (d.currentOrder == currentSelection)
                    d.currentOrder--;
                else if (d.currentOrder == currentSelection - 1)
                    d.currentOrder++;
            }
        }

        /// <summary>
        /// Called every frame in Complete. The grading block runs only when currentData.dataId is
        /// nonzero, and it then replaces currentData with a fresh record, so the result is kept in
        /// isDataSuccess for the messages drawn on later frames.
        /// </summary>
        private void checkOrder(SoundEffectsManager soundEM, SpriteDisplayDataManager spriteDM)
        {
            if (currentData.dataId != 0)
            {
                isDataSuccess = true;
                foreach (DataFragmentData d in currentData.fragmentList)
                {
                    // Success needs every fragment's currentOrder to equal its correctOrder. One
                    // mismatch fails the whole assembly.
                    if (d.correctOrder != d.currentOrder)
                    {
                        isDataSuccess = false;
                        break;
                    }
                }

                if (isDataSuccess)
                {
                    foreach (DataFragmentData d in currentData.fragmentList)
                    {
                        // On success, the first fragment's unlockRefId replaces the 106 that Spin
                        // set.
                        videoId = d.unlockRefId;
                        break;
                    }
                    currentData.isUnlocked = true;
                    coreData.dataUnlocked();
                }
                else
                {
                    // On failure, the record is dropped from coreData.dataList, which matches the
                    // "All data fragments corrupted" message below.
                    coreData.dataList.Remove(currentData);
                }
                currentData = new CoreSaveData.userDataCollected();
            }

            if (isDataSuccess)
            {
                if (!playedCheckOrder)
                {
                    playedCheckOrder = true;
                    soundEM.addSFX("alert_asterisk_3", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                }
                addSpriteText("Data Assembly Successful", 1, new Vector2(440, 260), Vector2.Zero);
                addSpriteText("(Now Available under Data)", 2, new Vector2(440, 290), Vector2.Zero);
            }
            else
            {
                if (!playedCheckOrder)
                {
                    soundEM.addSFX("DataFileFail", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                    playedCheckOrder = true;
                }
                addSpriteText("Data Assembly Failed", 1, new Vector2(440, 260), Vector2.Zero);
                addSpriteText("(All data fragments corrupted)", 2, new Vector2(440, 290), Vector2.Zero);
            }
            addDisplay("ExamineAButton", "UI", new Vector2(985, 570), Vector2.Zero, 0f, 1f, .942f, spriteDM);
            addSpriteText("Continue", 1, new Vector2(895, 577), Vector2.Zero);
        }

        /// <summary>
        /// Places and animates the three pieces for phases 0 to 3. Phase 0 is static. Phase 1
        /// lowers every piece by 100 and tilts the outer pieces to ∓1 radian. Phase 2 slides the
        /// outer pieces by ±200, so x 440 and x 840 both reach 640 while their tilt grows to ∓2.1.
        /// Phase 3 spins all three together. Each finished phase switches currentState.
        /// </summary>
        private void textFadeOut(GameTime gameTime, int phase, SoundEffectsManager soundEM, SpriteDisplayDataManager spriteDM)
        {
            Vector2 offset = Vector2.Zero;
            Vector2 offsetB = Vector2.Zero;
            Vector2 offsetC = Vector2.Zero;
            float rot = 0;
            float rotB = 0;

            float spin = 0;

            if (phase == 1)
            {
                progressA += gameTime.ElapsedGameTime.TotalMilliseconds / progressATimeSpan.TotalMilliseconds;
                if (progressA > 1) { progressA = 1; }

                // Example: at progressA 0.5, SmoothStep gives an offset of (0, 50) and rot −0.5.
                offset = Vector2.SmoothStep(new Vector2(0, 0), new Vector2(0, 100), (float)progressA);
                rot = MathHelper.SmoothStep(0f, -1f, (float)progressA);
                rotB = MathHelper.SmoothStep(0f, 1f, (float)progressA);

                if (progressA == 1)
                {
                    progressA = 0;
                    currentState = DisplayState.Joined;
                    soundEM.addSFX("sci-fi-laser-cannonAdj", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                }
            }
            else if (phase == 2)
            {
                progressA += gameTime.ElapsedGameTime.TotalMilliseconds / progressATimeSpan.TotalMilliseconds;
                if (progressA > 1) { progressA = 1; }

                offset = new Vector2(0, 100);

                offsetB = Vector2.SmoothStep(new Vector2(0, 0), new Vector2(200, 0), (float)progressA);
                offsetC = Vector2.SmoothStep(new Vector2(0, 0), new Vector2(-200, 0), (float)progressA);

                rot = MathHelper.SmoothStep(-1f, -2.1f, (float)progressA);
                rotB = MathHelper.SmoothStep(1f, 2.1f, (float)progressA);

                if (progressA == 1)
                {
                    progressA = 0;
                    currentState = DisplayState.Spin;
                    // Gives the spin a longer 2400 ms span. progressATimeSpan is not restored
                    // here, so reset is what brings it back to 1000 ms.
                    progressATimeSpan = TimeSpan.FromMilliseconds(2400);
                }
            }
            else if (phase == 3)
            {
                progressA += gameTime.ElapsedGameTime.TotalMilliseconds / progressATimeSpan.TotalMilliseconds;
                if (progressA > 1) { progressA = 1; }

                offset = new Vector2(0, 100);
                offsetB = new Vector2(200, 0);
                offsetC = new Vector2(-200, 0);

                rot = -2.1f;
                rotB = 2.1f;

                // spin turns the pieces toward 60 radians.
                spin = MathHelper.SmoothStep(0, 60, (float)progressA);

                // The spin ends at 70 % of its span, about 1680 ms. SmoothStep(0.7) is 0.784, so
                // the pieces have turned about 47 radians and never reach the full 60.
                if (progressA > .7)
                {
                    progressA = 0;
                    currentState = DisplayState.Complete;
                    videoId = 106;
                }
            }


            Vector2 assemblePosition = new Vector2(0, 0);
            string backImage = "";
            string textToUse = "";

            // In any moving phase, every frame erases two more characters, however long the frame
            // was.
            if (phase > 0)
                textDrawProgressBackwards(gameTime);

            float rotation = 0;
            foreach (DataFragmentData d in currentData.fragmentList)
            {
                if (d.currentOrder == 1)
                {
                    assemblePosition = new Vector2(440, 200) + offset + offsetB;
                    rotation = spin + rot;
                }
                else if (d.currentOrder == 2)
                {
                    assemblePosition = new Vector2(640, 200) + offset;
                    rotation = spin;
                }
                else
                {
                    assemblePosition = new Vector2(840, 200) + offset + offsetC;
                    rotation = spin + rotB;
                }

                backImage = "Slice" + d.sliceLetter;
                addDisplayPlusColor(backImage, "UI", assemblePosition, new Vector2(39, 44), rotation, 1f, .85f, returnColor(d.currentOrder), spriteDM);
                addDisplayPlusColor("SliceShadow", "UI", assemblePosition - new Vector2(0, 20), new Vector2(53.5f, 56f), rotation, 1f, .841f, returnColor(d.currentOrder), spriteDM);

                // Rewrapped every frame here, while starting caches the wrap in textAdjusted.
                textToUse = parseSpriteText(d.text, 11);

                if (phase > 0)
                    addSpriteText(drawTextBackwards(textToUse, returnTextLetter(d.currentOrder)), 3, assemblePosition - new Vector2(80, -10) - offset, Vector2.Zero);
                else
                    addSpriteText(drawText(textToUse, returnTextLetter(d.currentOrder)), 3, assemblePosition - new Vector2(80, -10), Vector2.Zero);
            }

        }

        /// <summary>
        /// Runs progressA up to exactly 1.5, about 1500 ms with the 1000 ms span that reset sets.
        /// Because the value is clamped to exactly 1.5, the != test stops the fade once it is done.
        /// The three pieces fade in 0.25 apart: at progressA 0.5 the alphas are 127, 63 and 0.
        /// </summary>
        private void starting(GameTime gameTime, SpriteDisplayDataManager spriteDM)
        {
            if (progressA != 1.5)
            {
                progressA += gameTime.ElapsedGameTime.TotalMilliseconds / progressATimeSpan.TotalMilliseconds;
                if (progressA > 1.5) progressA = 1.5;

                float colorBase = (float)progressA;

                colorAdvancer(colorBase, colorBase - .25f, colorBase - .5f);
            }

            Vector2 assemblePosition = new Vector2(0, 0);
            string backImage = "";
            textDrawProgress(gameTime);
            string textToUse = "";
            foreach (DataFragmentData d in currentData.fragmentList)
            {
                if (d.currentOrder == 1) assemblePosition = new Vector2(440, 200);
                else if (d.currentOrder == 2) assemblePosition = new Vector2(640, 200);
                else assemblePosition = new Vector2(840, 200);

                // The highlight box is drawn only behind the fragment whose currentOrder matches
                // the cursor.
                if (d.currentOrder == currentSelection)
                    addDisplayPlusColor("DataSelectedBox", "UI", assemblePosition - new Vector2(100, 35), Vector2.Zero, 0f, 1f, .83f, returnColor(d.currentOrder), spriteDM);


                backImage = "Slice" + d.sliceLetter;
                addDisplayPlusColor(backImage, "UI", assemblePosition, new Vector2(39, 44), 0f, 1f, .85f, returnColor(d.currentOrder), spriteDM);
                addDisplayPlusColor("SliceShadow", "UI", assemblePosition - new Vector2(0, 20), new Vector2(50.5f, 30f), 0f, 1f, .841f, returnColor(d.currentOrder), spriteDM);

                // Wraps the text once and keeps it on the fragment, so later frames reuse it.
                if (d.textAdjusted.Length == 0)
                    d.textAdjusted = parseSpriteText(d.text, 11);

                addSpriteText(drawText(d.textAdjusted, returnTextLetter(d.currentOrder)), 3, assemblePosition - new Vector2(80, -10), Vector2.Zero);
            }
            addSpriteText("Back", 1, new Vector2(345, 572), Vector2.Zero);
            addDisplay("BButton", "UI", new Vector2(305, 570), Vector2.Zero, 0f, 1f, .942f, spriteDM);

            addDisplay("ExamineAButton", "UI", new Vector2(985, 570), Vector2.Zero, 0f, 1f, .942f, spriteDM);
            addSpriteText("Assemble", 1, new Vector2(895, 577), Vector2.Zero);

            addDisplay("YButton", "UI", new Vector2(640, 570), Vector2.Zero, 0f, 1f, .942f, spriteDM);
            addSpriteText("Help", 1, new Vector2(585, 570), Vector2.Zero);
        }

        private int returnTextLetter(int order)
        {
            if (order == 1) return textA;
            else if (order == 2) return textB;
            else return textC;
        }

        private Color returnColor(int order)
        {
            if (order == 1) return colorA;
            else if (order == 2) return colorB;
            else return colorC;
        }

        /// <summary>
        /// gameTime is not read. The step is two characters per call, capped at 200.
        /// </summary>
        private void textDrawProgressBackwards(GameTime gameTime)
        {
            textA += 2;
            if (textA > 200) textA = 200;
        }

        /// <summary>
        /// With the 1 ms span that reset sets, progressB passes 1 on almost every frame, so about
        /// one character appears per frame. The second piece starts typing once textA passes 11,
        /// and the third once textB passes 22.
        /// </summary>
        private void textDrawProgress(GameTime gameTime)
        {
            progressB += gameTime.ElapsedGameTime.TotalMilliseconds / progressBTimeSpan.TotalMilliseconds;
            if (progressB > 1)
            {
                progressB = 0;
                textA++;
                if (textA > 200) textA = 200;

                if (textA > 11)
                {
                    textB++;
                    if (textB > 200) textB = 200;
                }

                if (textB > 22)
                {
                    textC++;
                    if (textC > 200) textC = 200;
                }

            }
        }

        /// <summary>
        /// Returns the first position−1 characters followed by "_" as a cursor. Example: "ABCDE"
        /// with position 3 gives "AB_". If position equals the length, the full text is returned.
        /// If position is larger, the loop never breaks and the full text is returned with no
        /// cursor.
        /// </summary>
        private string drawText(string text, int position)
        {
            if (text.Length != position)
            {
                char[] textArray = text.ToCharArray();

                int iterator = 0;
                string textArrayToString = "";

                foreach(char x in textArray)
                {
                    iterator++;
                    if (iterator > position - 1)
                    {
                        textArrayToString += "_";
                        break;
                    }
                    textArrayToString += x;

                }

                return textArrayToString;
            }
            else return text;
        }

        /// <summary>
        /// Replaces every character whose 1-based index is below textA with a space but keeps
        /// newlines, so the wrapped layout holds. It reads the textA field, so all three pieces
        /// erase at the same pace.
        /// </summary>
        private string drawTextBackwards(string text, int position)
        { 
            char[] textArray = text.ToCharArray();

            int iterator = 0;
            string textArrayToString = "";

            foreach (char x in textArray)
            {
                iterator++;
                if (x == '\n')
                    textArrayToString += x;
                else if (iterator < textA)
                    textArrayToString += " ";
                else
                    textArrayToString += x;
        
            }

            return textArrayToString;
        }

        spriteText t = new spriteText();
        /// <summary>
        /// Each call adds a new spriteText entry. This class only appends to spriteTextList.
        /// </summary>
        private void addSpriteText(string text, int textType, Vector2 position, Vector2 origin)
        {
            
            t = new spriteText();
            t.text = text;
            t.position = position;
            t.origin = origin;
            t.type = textType;

            spriteTextList.Add(t);
        }

        /// <summary>
        /// Inserts '\n' after every width characters. Example: with width 11, a 12-character text
        /// becomes 11 characters, a newline, then the last one. A text whose length is an exact
        /// multiple of width ends with a newline.
        /// </summary>
        private string parseSpriteText(string text, int width)
        {
            char[] textArray = text.ToCharArray();
            string textArrayToString = "";
            int iterator = 0;

            foreach (char x in textArray)
            {
                iterator++;
                textArrayToString += x;
                if (iterator == width)
                {
                    iterator = 0;
                    textArrayToString += '\n';
                }

            }

            return textArrayToString;
        }

        /// <summary>
        /// Clamps each value to the range 0 to 1 and turns it into a gray Color with equal R, G, B
        /// and A. Example: 0.5 becomes 127, since the byte cast drops the fraction.
        /// </summary>
        private void colorAdvancer(float a, float b, float c)
        {
            if (a < 0) a = 0;
            if (b < 0) b = 0;
            if (c < 0) c = 0;

            if (a > 1) a = 1;
            if (b > 1) b = 1;
            if (c > 1) c = 1;

            byte u = (byte)(255f * a);
            colorA = new Color(u, u, u, u);

            u = (byte)(255f * b);
            colorB = new Color(u, u, u, u);

            u = (byte)(255f * c);
            colorC = new Color(u, u, u, u);
        }

        /// <summary>
        /// Takes the next display slot from spriteDM and fills it in. The field d only holds the
        /// last slot used. Unlike addDisplayPlusColor, it does not set myColor.
        /// </summary>
        private void addDisplay(string clip, string texture, Vector2 position, Vector2 origin, float rotation, float scale, float depth, SpriteDisplayDataManager spriteDM)
        {
            if (clip == "") Console.WriteLine("err");
            d = spriteDM.getNextAvailableDisplay();

            d.baseImageName = clip;
            d.currentFrame = 0;
            d.textureName = texture;

            d.position = position;
            d.rotation = rotation;
            d.scale = scale;
            d.depth = depth;

            d.origin = origin;
        }

        private void addDisplayPlusColor(string clip, string texture, Vector2 position, Vector2 origin, float rotation, float scale, float depth, Color myColor, SpriteDisplayDataManager spriteDM)
        {
            if (clip == "") Console.WriteLine("err");
            d = spriteDM.getNextAvailableDisplay();

            d.baseImageName = clip;
            d.currentFrame = 0;
            d.textureName = texture;

            d.position = position;
            d.rotation = rotation;
            d.scale = scale;
            d.depth = depth;
            d.origin = origin;
            d.myColor = myColor;
        }
        
    }
}
