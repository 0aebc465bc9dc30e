/*
 * Positions and draws the on-screen targeting reticle and its search animation by filling sprite
 * entries taken from a SpriteDisplayDataManager. updateTargetArrow clamps a point and stores it in
 * basePosition, which every drawing method reads as its sprite position. updateTarget runs per
 * frame to ease the action target, examine ring and their labels towards scale 0 or 1, while
 * doSearch drives a Searching, HideSearch, ShowResults cycle through displaySearching and
 * hideSearching. ExamineScale, SearchTextScale and the pulse alpha are shared by both paths, so a
 * search starts from whatever scales updateTarget left behind.
 */
using System;
using Microsoft.Xna.Framework;

namespace GenericActionGameDisplay
{
    public class TargetDisplayManager
    {
        public Vector2 basePosition = new Vector2(0,0);
        public float scale = 1.0f;
        public float rotationA = 0;
        public float rotationB = 0;
        public float lastRanTime = 0;
        public TimeSpan changeFrameControl = TimeSpan.FromMilliseconds(575);

        private bool inTarget = false;
        public Vector2 targetPosition = new Vector2(0,0);
        public Vector2 endPosition = new Vector2(0, 0);
        public Vector2 startPosition = new Vector2(0, 0);
        private enum blurDirection { Up, FortyFive, Ninety, OneTirtyFive, None };
        private blurDirection currentDirection = blurDirection.None;
        public float radius = 0;
        private float ActionScale = 0;
        private float ExamineScale = 0;
        private float ExamineTextScale = 0;
        private float SearchTextScale = 0;
        /// <summary>
        /// Stage of the search cycle: doSearch dispatches on it, displaySearching moves it to
        /// HideSearch, hideSearching moves it to ShowResults, and doSearch puts it back to
        /// Searching.
        /// </summary>
        private enum searchState { Searching, HideSearch, ShowResults };
        private searchState currentSearchState = searchState.Searching;
        private Vector2 originalPosition = Vector2.Zero;
        private TimeSpan changeSpan = TimeSpan.FromMilliseconds(800);
        Random myRandom = new Random();
        private double changeProgress = 0;
        /// <summary>
        /// Alpha of the pulsing sprites, stepped by 5 and reversed once above 230 or below 20;
        /// starting at 100 it swings between 15 and 235, so the byte never wraps.
        /// </summary>
        private byte pulseAlpha = 100;
        bool pulseUp = true;
        /// <summary>
        /// Frame of the SearchRing animation, counted from 0 up to 30.
        /// </summary>
        private int searchCounter = 0;
        /// <summary>
        /// Starts at 2 so the very first displaySearching call advances searchCounter at once;
        /// after that the counter advances on every third call.
        /// </summary>
        private int pauseCounter = 2;

        /// <summary>
        /// Returns the inTarget flag, which updateTargetArrow clears on every call.
        /// </summary>
        public bool fire()
        {
            if (inTarget)
            return true;
            else
            return false;
        }

        private float depth = 0.0f;
        /// <summary>
        /// Scratch reference reused for each sprite entry: every getNextAvailableDisplay result is
        /// stored here and then filled field by field.
        /// </summary>
        DisplayDataGameVersion d = new DisplayDataGameVersion();
        Vector2 position = Vector2.Zero;
        public void startNew()
        { }

        /// <summary>
        /// Clamps the point to the allowed screen area and stores it in basePosition for the
        /// drawing methods: X stays in 40..1240, and Y in 10..550 when exploring or 10..450
        /// otherwise. For example (1300, 600) with isExplore false becomes (1240, 450).
        /// </summary>
        public Vector2 updateTargetArrow(GameTime gameTime, Vector2 position, Vector2 newEndPosition, bool isExplore)
        {
            #region Edges
            if (position.X < 40)
                position.X = 40;
            else if (position.X > 1240)
                position.X = 1240;

            if (isExplore)
            {
                if (position.Y < 10)
                    position.Y = 10;
                else if (position.Y > 550)
                    position.Y = 550;
            }
            else
            {
                if (position.Y < 10)
                    position.Y = 10;
                else if (position.Y > 450)
                    position.Y = 450;
            }
            #endregion
            basePosition = position;
            inTarget = false;
            return basePosition;
        }

        private float AButtonScale = 0;
        /// <summary>
        /// Advances the search cycle one step and returns true only on the call that finds it in
        /// ShowResults; nothing is drawn on that call. It also resets the state to Searching, both
        /// counters to 0 and both scales to 1, so the next search starts fully shown on frame 0.
        /// </summary>
        public bool doSearch(SpriteDisplayDataManager spriteDM)
        {
            bool result = false;
            switch (currentSearchState)
            {
                case searchState.Searching:
                    displaySearching(spriteDM);
                        break;

                case searchState.HideSearch:
                    hideSearching(spriteDM);
                        break;
                case searchState.ShowResults:
                    result = true;
                    break;
            }
            if (result)
            {
                currentSearchState = searchState.Searching;
                pauseCounter = 0;
                searchCounter = 0;
                ExamineScale = 1f;
                SearchTextScale = 1.0f;
            }
                return result;
        }

        /// <summary>
        /// Shrinks the examine ring and search text by 0.05 per call, clamping at 0, and switches
        /// to ShowResults once ExamineScale reaches 0; from 1 that takes about 20 calls. The state
        /// changes before drawing, so the last call still queues its three sprites at scale 0.
        /// </summary>
        public void hideSearching(SpriteDisplayDataManager spriteDM)
        {
            position = basePosition;
            #region search
            // Holds the search ring on frame 30, the value searchCounter stops at.
            int thisSearchCounter = 30;

            if (ExamineScale > 0)
                ExamineScale -= 0.05f;

            if (SearchTextScale > 0)
                SearchTextScale -= 0.05f;

            // Steps of 0.05 in float need not land exactly on 0, so this clamp is what lets the
            // equality test below succeed.
            if (ExamineScale < 0)
                ExamineScale = 0;

            if (SearchTextScale < 0)
                SearchTextScale = 0;

            if (ExamineScale == 0)
                currentSearchState = searchState.ShowResults;

            d = spriteDM.getNextAvailableDisplay();
            // Depths match displaySearching: ring 0.591, search ring 0.592, text 0.592.
            depth = 0.59f;
            depth += 0.001f;

            d.textureName = "UI";
            d.position = position;
            d.depth = depth;
            d.origin = new Vector2(48, 51);
            d.scale = ExamineScale;
            d.rotation = rotationB;
            d.myColor = new Color(255, 255, 255,(int)pulseAlpha);
            d.baseImageName = "ExamineRingA";
            d.currentFrame = 0;

            d = spriteDM.getNextAvailableDisplay();
            depth += 0.001f;
            d.textureName = "UI";
            d.position = position;
            d.depth = depth;
            d.origin = new Vector2(39.5f, 41);
            d.scale = ExamineScale;
            d.myColor = new Color(255, 255, 255,(int)pulseAlpha);
            d.rotation = rotationB;
            d.baseImageName = "SearchRing";
            d.currentFrame = thisSearchCounter;




            d = spriteDM.getNextAvailableDisplay();
            depth = 0.591f;
            depth += 0.001f;
            d.textureName = "UI";
            d.position = position;
            d.depth = depth;
            d.origin = new Vector2(60, 15);
            d.scale = SearchTextScale;
            d.rotation = rotationB;
            d.myColor = new Color(255, 255, 255,(int)pulseAlpha);
            d.baseImageName = "UISearchText";
            d.currentFrame = 0;

            #endregion
        }
        /// <summary>
        /// Advances searchCounter once every three calls up to 30, then switches to HideSearch on
        /// the next advance; after a reset that plays frames 0..30 over about 93 calls. It also
        /// steps the shared pulse alpha and queues the same three sprites as hideSearching, with
        /// the search ring on frame searchCounter.
        /// </summary>
        public void displaySearching(SpriteDisplayDataManager spriteDM)
        {

            pauseCounter++;
            if (pauseCounter > 2)
            {
                pauseCounter = 0;
                if (searchCounter < 30)
                    searchCounter++;
                else
                    currentSearchState = searchState.HideSearch;
            }

            if (pulseUp)
            {
                pulseAlpha += 5;
                if (pulseAlpha > 230)
                    pulseUp = false;
            }
            else
            {
                pulseAlpha -= 5;
                if (pulseAlpha < 20)
                    pulseUp = true;
            }
            position = basePosition;
            d = spriteDM.getNextAvailableDisplay();
            depth = 0.59f;
            depth += 0.001f;

            d.textureName = "UI";
            d.position = position;
            d.depth = depth;
            d.origin = new Vector2(48, 51);
            d.scale = ExamineScale;
            d.rotation = rotationB;
            d.myColor = new Color(255, 255, 255,(int)pulseAlpha);
            d.baseImageName = "ExamineRingA";
            d.currentFrame = 0;

            d = spriteDM.getNextAvailableDisplay();
            depth += 0.001f;
            d.textureName = "UI";
            d.position = position;
            d.depth = depth;
            d.origin = new Vector2(39.5f, 41);
            d.scale = ExamineScale;
            d.myColor = new Color(255, 255, 255,(int)pulseAlpha);
            d.rotation = rotationB;
            d.baseImageName = "SearchRing";
            d.currentFrame = searchCounter;


            d = spriteDM.getNextAvailableDisplay();
            depth = 0.591f;
            depth += 0.001f;
            d.textureName = "UI";
            d.position = position;
            d.depth = depth;
            d.origin = new Vector2(60, 15);
            d.scale = SearchTextScale;
            d.rotation = rotationB;
            d.myColor = new Color(255, 255, 255,(int)pulseAlpha);
            d.baseImageName = "UISearchText";
            d.currentFrame = 0;


        }
        /// <summary>
        /// Returns a value from center - range + 1 to center + range: Next(2 * range) yields
        /// 0..2*range-1 and the +1 shifts it up. With center 100 and range 5 the result is 96..105.
        /// A range of 0 gives center + 1, and a negative range makes Random.Next throw.
        /// </summary>
        public float getRandomAroundCenter(float center, int range)
        {
            int Random = myRandom.Next(range + range) + 1;
            return center - range + Random;
        }
        /// <summary>
        /// StateType "Action" grows the target sprite and shrinks the examine ring by 0.05 per
        /// call, "Explore" does the reverse, and any other value leaves both unchanged. examineType
        /// grows its matching label ("Explore" the examine text, "Search" the search text) and
        /// shrinks the other; 20 calls take a scale from 0 to 1. Sprites are queued only for
        /// elements with a nonzero scale.
        /// </summary>
        public void updateTarget(SpriteDisplayDataManager spriteDM, string StateType, string examineType)
        {
            AButtonScale = 0;
            if (StateType == "Action")
            {
                ActionScale += 0.05f;
                ExamineScale -= 0.05f;
                if (ActionScale > 1f)
                    ActionScale = 1f;
                if (ExamineScale < 0f)
                    ExamineScale = 0f;
            }
            else if (StateType == "Explore")
            {
                ActionScale -= 0.05f;
                ExamineScale += 0.05f;

                if (ActionScale < 0f)
                    ActionScale = 0f;
                if (ExamineScale > 1f)
                    ExamineScale = 1f;
            }
            if (examineType == "Explore")
            {
                ExamineTextScale += 0.05f;
                if (ExamineTextScale > 1.0f)
                    ExamineTextScale = 1f;
            }
            else
            {
                if (ExamineTextScale > 0)
                {
                    ExamineTextScale -= 0.05f;
                    if (ExamineTextScale <= 0)
                        ExamineTextScale = 0f;
                }

            }
            if (examineType == "Search")
            {
                SearchTextScale += 0.05f;
                if (SearchTextScale > 1.0f)
                    SearchTextScale = 1f;
            }
            else
            {
                if (SearchTextScale > 0)
                {
                    SearchTextScale -= 0.05f;
                    if (SearchTextScale <= 0)
                        SearchTextScale = 0f;
                }

            }
            // The A button follows the larger label so it fades with whichever is showing; search
            // 0.4 and examine 0.1 give 0.4.
            if (SearchTextScale > ExamineTextScale)
                AButtonScale = SearchTextScale;
            else
                AButtonScale = ExamineTextScale;


            // Same pulse step as displaySearching; both advance the shared alpha, so calling both
            // in one frame doubles the pulse speed.
            if (pulseUp)
            {
                pulseAlpha += 5;
                if (pulseAlpha > 230)
                    pulseUp = false;
            }
            else
            {
                pulseAlpha -= 5;
                if (pulseAlpha < 20)
                    pulseUp = true;
            }
            position = basePosition;
            // The action target uses depth 0.491, apart from the 0.591..0.592 band of the examine
            // sprites.
            if (ActionScale > 0)
            {

                d = spriteDM.getNextAvailableDisplay();
                depth = 0.49f;
                depth += 0.001f;
                d.textureName = "UI";
                d.position = position;
                d.depth = depth;
                d.origin = new Vector2(50, 52);
                d.scale = ActionScale;
                d.rotation = rotationB;
                d.myColor = new Color(255, 255, 255,(int)pulseAlpha);
                d.baseImageName = "Target";
                d.currentFrame = 0;
            }

            // The labels and the A button sit inside this block, so they are queued only while the
            // examine ring has a nonzero scale.
            if (ExamineScale > 0)
            {
                d = spriteDM.getNextAvailableDisplay();
                depth = 0.59f;
                depth += 0.001f;

                d.textureName = "UI";
                d.position = position;
                d.depth = depth;
                d.origin = new Vector2(48, 51);
                d.scale = ExamineScale;
                d.rotation = rotationB;
                d.myColor = new Color(255, 255, 255,(int)pulseAlpha);
                d.baseImageName = "ExamineRingA";
                d.currentFrame = 0;


                depth = 0.591f;
                depth += 0.001f;
                #region textExamine
                // Only one label is drawn: the examine text wins whenever its scale is nonzero,
                // and the search text appears only once that has shrunk to 0.
                if (ExamineTextScale != 0)
                {
                    d = spriteDM.getNextAvailableDisplay();
                    d.textureName = "UI";
                    d.position = position;
                    d.depth = depth;
                    d.origin = new Vector2(69, 14);
                    d.scale = ExamineTextScale;
                    d.rotation = rotationB;
                    d.myColor = Color.White;
                    d.baseImageName = "UIExamine";
                    d.currentFrame = 0;
                }
                #endregion
                else
                #region textSearch
                    if (SearchTextScale != 0)
                    {
                        d = spriteDM.getNextAvailableDisplay();
                        d.textureName = "UI";
                        d.position = position;
                        d.depth = depth;
                        d.origin = new Vector2(60, 15);
                        d.scale = SearchTextScale;
                        d.rotation = rotationB;
                        d.myColor = Color.White;
                        d.baseImageName = "UISearchText";
                        d.currentFrame = 0;
                    }
                #endregion
                #region AButton
                    // This test is not part of the else above; it runs whenever the examine ring
                    // is shown.
                    if (AButtonScale != 0)
                    {
                        d = spriteDM.getNextAvailableDisplay();
                        depth = 0.591f;
                        depth += 0.001f;
                        d.textureName = "UI";
                        d.position = position;
                        d.depth = depth;
                        d.origin = new Vector2(-30, -15);
                        d.scale = AButtonScale;
                        d.rotation = rotationB;
                        d.myColor = Color.White;
                        d.baseImageName = "ExamineAButton";
                        d.currentFrame = 0;
                    }
                        #endregion
            }
        }
    }
}
