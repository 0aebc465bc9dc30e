/*
 * Runs a pause menu as an XNA-style drawable game component. While isActive is true, Update
 * rebuilds each frame's sprite entries in menuSpriteDM and text entries in spriteTextList, and
 * Draw renders them with the current video frame underneath. The screen is chosen by
 * currentMenuState, and moves between screens go through currentTransitionState, which shrinks
 * menu bars or fades list screens out until nextMenuState takes over, then grows or fades the new
 * screen in. Joystick helpers step selectPosition or selectPositionB at a rate set by joyLag, and
 * list builders fill listList with numbered rows that the display methods page through and turn
 * into a selected reference id. Video playback in updateVideoLogic gates all text through
 * isOkDisplayText, and reset supplies myVariables and builds the bars that later updates rely on.
 */
using System.Xml.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using GenericActionGameDisplay.Data;

namespace GenericActionGameDisplay
{
    public class DrawableGameComponentMenuSystem : DrawableGameComponent
    {
        /// <summary>
        /// Created in LoadContent and used by every draw call in Draw, drawUISprite and playVideo,
        /// all inside the single Begin/End pair that Draw opens each frame.
        /// </summary>
        private SpriteBatch spriteBatch;
        private GraphicsDevice device;

        /// <summary>
        /// Assigned from outside. drawUISprite picks a font by spriteText.type (0 header, 1
        /// condensed, 2 this one, 3 mono), and centerText and parseText measure with them, so they
        /// must be set before text is measured or drawn.
        /// </summary>
        public SpriteFont myFont;
        public SpriteFont myFontHeader;
        public SpriteFont myFontCondensed;
        public SpriteFont myFontMono;

        /// <summary>
        /// Read on every active Update for button presses and stick directions; the joystick
        /// helpers and every screen handler take their input from it.
        /// </summary>
        public GamePadControl myGamePad = new GamePadControl();


        /// <summary>
        /// myVideoFile is what updateVideoLogic plays. videoPlayer must be assigned from outside
        /// before the first active Update, because updateVideoLogic reads its State every frame.
        /// </summary>
        public Video myVideoFile;
        public VideoPlayer videoPlayer;
        /// <summary>
        /// Copied from isLoop when a fresh playback starts. While it is true, updateVideoLogic
        /// restarts the video each time it stops, and playVideo draws frames without the first-play
        /// check.
        /// </summary>
        private bool videoIsLooping = false;
        private Texture2D videoTexture;
        /// <summary>
        /// Receives the id of a video this class asks for: a pending id handed on by the DataView
        /// or Map cases, or 105 or 106. Playback here always uses myVideoFile, so this id is only
        /// exposed through the public field. It starts at -1.
        /// </summary>
        public int newVideoFile = -1;

        /// <summary>
        /// Gates both Update and Draw. exitMenuSystem clears it, so the menu reopens only when
        /// something sets it true again.
        /// </summary>
        public bool isActive = false;
        /// <summary>
        /// True once videoPlayer.Play has succeeded; playVideo draws frames only while it holds.
        /// </summary>
        private bool videoPlaying = false;
        Vector2 videoPosition = Vector2.Zero;
        /// <summary>
        /// When this is true and the player is stopped, updateVideoLogic starts myVideoFile from
        /// scratch. reset sets it, and a failed Play sets it again so the start is retried on the
        /// next frame.
        /// </summary>
        public bool isFirstPlay = true;
        /// <summary>
        /// Copied into videoIsLooping only at a fresh start, so changing it takes effect on the
        /// next first play.
        /// </summary>
        public bool isLoop = false;
        /// <summary>
        /// Central gate: text is drawn only while this is true, and the list and message screens
        /// stay in their Starting phase until it is. updateVideoLogic sets it once the video has
        /// played one second or has stopped.
        /// </summary>
        private bool isOkDisplayText = false;
        /// <summary>
        /// Set to the refId of the highlighted save row when A is pressed on the load screen. It
        /// starts at -1 and nothing in this class clears it.
        /// </summary>
        public int loadNewLevel = -1;

        /// <summary>
        /// Supplied by reset and used for inventory counts and names, so the Inventory screen and
        /// createMenuSystem(false) both need reset to have run.
        /// </summary>
        private VariablesPerm myVariables;

        /// <summary>
        /// Rebuilt on every Update: cleared at the top, refilled by the current screen, then drawn
        /// by drawUISprite. Initialize hands this same object to DataFragmentDM, so it is cleared
        /// in place and never reassigned.
        /// </summary>
        private List<spriteText> spriteTextList = new List<spriteText>();
        /// <summary>
        /// Main-menu bars, with order values running from 0 upward without gaps as createMenuSystem
        /// builds them; selectPosition is matched against order.
        /// </summary>
        private List<menuItem> menuItemList = new List<menuItem>();

        /// <summary>
        /// Lookup table for getTexture; entries are matched by textureName each time a pooled
        /// sprite is drawn.
        /// </summary>
        public List<TextureData> myCurrentTextures = new List<TextureData>();

        /// <summary>
        /// listList holds the rows of whichever list screen is open, numbered by order from 1. Each
        /// add*List method clears and refills it, and the display methods read it. loadFiles holds
        /// the save rows and is copied into listList for the load screen.
        /// </summary>
        public List<listDisplay> listList = new List<listDisplay>();
        public List<listDisplay> loadFiles = new List<listDisplay>();

        /// <summary>
        /// menuSpriteDM is a pool of sprite entries: resetDisplayList hides them all each Update,
        /// and addDisplay takes the next free one. spriteRDM maps a texture name, clip name and
        /// frame to the source rectangle used in Draw.
        /// </summary>
        public SpriteDisplayDataManager menuSpriteDM = new SpriteDisplayDataManager();
        public SpriteRectableDisplayManager spriteRDM = new SpriteRectableDisplayManager();

        /// <summary>
        /// currentMenuState picks the screen handled in Update. nextMenuState is where an Exiting
        /// transition lands once its shrink or fade reaches zero. currentTransitionState cycles
        /// through Starting (appearing), Waiting (interactive) and Exiting.
        /// </summary>
        private menuState currentMenuState = menuState.MainMenu;
        private menuState nextMenuState = menuState.MainMenu;
        private transitionState currentTransitionState = transitionState.Starting;

        private enum transitionState { Starting, Waiting, Exiting };
        private enum menuState { MainMenu, Message, MessageReply, Map, DataFragments, DataFragmentsAssemble, DataList, DataView, Inventory, Load, Quit, Save, HelpVideoDataFrag, FromGotoDataView, MainMainMenu, NewGame, ExtrasMusic, ExtrasGame};
        /// <summary>
        /// The message being answered on the MessageReply screen; displayMessageBase sets it to the
        /// message highlighted on the Message screen.
        /// </summary>
        private MessageData currentMessage = new MessageData();
        /// <summary>
        /// Runs the fragment-assembly screen. Initialize and reset give it coreSaveData and the
        /// shared text list, and Update feeds it the selection and button presses.
        /// </summary>
        private DataFragmentDisplayManager DataFragmentDM = new DataFragmentDisplayManager();

        /// <summary>
        /// Fade level from 0 to 1 for the list and message screens. messageTimeSpan is one full
        /// fade, so with 16 ms frames the level rises 0.04 a frame and takes 25 frames. It also
        /// drives the slide-in of a sender's head.
        /// </summary>
        private double messageImageProgress = 0;
        private TimeSpan messageTimeSpan = TimeSpan.FromMilliseconds(400);

        /// <summary>
        /// Collects sound requests; this class only queues effects into it with addSFX on button
        /// presses.
        /// </summary>
        public SoundEffectsManager soundEM = new SoundEffectsManager();

        /// <summary>
        /// Scratch reference that addDisplay and addDisplayPlusColor point at the entry they just
        /// took from the pool. The loops in resetDisplayList and Draw declare a local d that hides
        /// it.
        /// </summary>
        private DisplayDataGameVersion d = new DisplayDataGameVersion();
        /// <summary>
        /// Set to 10 together with quitGame when Quit-Game is chosen; no other value is assigned
        /// here.
        /// </summary>
        public int currentError = 0;

        /// <summary>
        /// selectPosition is the highlighted bar or row: it counts from 0 for menu bars and from 1
        /// for list rows. selectPositionB is the highlighted reply on the MessageReply screen,
        /// counted from 1 and matched against replyId.
        /// </summary>
        private int selectPosition = 0;
        private int selectPositionB = 1;
        /// <summary>
        /// -1, 0 or 1 from a west or east push of the left stick. joyDetectorEW sets it, and it is
        /// passed to DataFragmentDM.update.
        /// </summary>
        private int dataMove = 0;
        /// <summary>
        /// First row number shown in a list window. Both list display methods share it and it is
        /// kept between frames, so it carries over from one list screen to the next.
        /// </summary>
        private int displayStart = 1;
        /// <summary>
        /// Repeat timer for stick movement. Each frame adds the elapsed time divided by joyLag, and
        /// a move happens only once the total passes 1. Setting it to 1 makes the next frame's push
        /// act at once. reset replaces the 170 ms joyLag with the saved value.
        /// </summary>
        private double joyProgress = 0;
        private TimeSpan joyLag = TimeSpan.FromMilliseconds(170);
        
        /// <summary>
        /// Save state read by every list and menu builder. It is public and also handed to
        /// DataFragmentDM, and reset hands it over again so both use the same object.
        /// </summary>
        public StoryData.CoreSaveData coreSaveData = new StoryData.CoreSaveData();

        /// <summary>
        /// A video id waiting to be requested. The DataView and Map cases move it into newVideoFile
        /// on their next frame and set it back to -1.
        /// </summary>
        private int pendingVideo = -1;
        /// <summary>
        /// Raised by the Quit-Game bar; the menu itself stays open and active.
        /// </summary>
        public bool quitGame = false;
        public bool isMainMenu = false;

        /// <summary>
        /// Source rectangle for each video frame: the 1280 by 720 area at the top left of the video
        /// texture.
        /// </summary>
        private Rectangle videoRect = new Rectangle(0, 0, 1280, 720);


        /// <summary>
        /// One row of a list screen. order is its row number from 1, matched against
        /// selectPosition; var1 to var3 are the column texts; refId is the id returned when the row
        /// is highlighted; counter starts at 50 and drops by one each frame the row is highlighted,
        /// stopping at 0.
        /// </summary>
        public class listDisplay
        {
            public int order { get; set; }
            public string var1 { get; set; }
            public string var2 { get; set; }
            public string var3 { get; set; }
            public int refId { get; set; }
            public int counter { get; set; }
        }

        /// <summary>
        /// One piece of text for the frame. type chooses the font in drawUISprite (0 header, 1
        /// condensed, 2 regular, 3 mono), and other values are not drawn. origin is the point of
        /// the text placed at position, so half the measured size centres it.
        /// </summary>
        public class spriteText
        {
            public int type = 0;
            public string text = "";
            public Vector2 position = Vector2.Zero;
            public Vector2 origin = Vector2.Zero;

            public Color color = Color.White;
        }

        /// <summary>
        /// One main-menu bar. order is its slot from 0 and its selection key. scale grows from 0 to
        /// 1 while appearing and falls back to 0 during an exit. stateTime first holds the
        /// staggered delay before the bar appears, then becomes 10 ms, the gap between 0.1 scale
        /// steps.
        /// </summary>
        public class menuItem
        {
            public int order { get; set; }
            public bool isSelected { get; set; }
            public State currentState { get; set; }
            public TimeSpan stateTime { get; set; }
            public double timeProgress { get; set; }
            public Vector2 basePosition { get; set; }
            public string clipName { get; set; }
            public Vector2 clipOrigin { get; set; }
            public float scale { get; set; }

            public enum State { Off = 0, Starting = 1, Waiting = 2, Closing = 3, Selected = 4 };

        }

        public DrawableGameComponentMenuSystem(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Links DataFragmentDM to the save data and to the shared text list. The text-list link
        /// holds only because spriteTextList is never replaced.
        /// </summary>
        public override void Initialize()
        {
            device = Game.GraphicsDevice;

            DataFragmentDM.coreData = coreSaveData;
            DataFragmentDM.spriteTextList = spriteTextList;

            base.Initialize();
        }

        protected override void LoadContent()
        {
            // create new sprite batch to be used for rendering
            spriteBatch = new SpriteBatch(GraphicsDevice);
        }

        /// <summary>
        /// Runs only while isActive. Each frame starts by hiding every pooled sprite and clearing
        /// the text list, so whatever the current screen adds below is exactly what Draw shows. The
        /// video is advanced before the screen switch so isOkDisplayText is current when the screen
        /// handlers test it.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (isActive)
            {
                resetDisplayList();
                spriteTextList.Clear();

                // The pause banner and the A/B handling of the main menu run only once the bars
                // have finished growing. B here closes the menu outright rather than stepping back
                // a screen.
                if (currentTransitionState == transitionState.Waiting & currentMenuState == menuState.MainMenu)
                {
                    spriteText t = new spriteText();
                    t.text = "(Game Status - Paused)";
                    t.position = new Vector2(640, 80);
                    t.type = 1;
                    // centerText returns half the width and height. Zeroing Y keeps the text
                    // centred horizontally on x 640 while its top edge sits at y 80.
                    t.origin = centerText(true, t.text, t.type);
                    t.origin.Y = 0;
                    spriteTextList.Add(t);

                    // A acts on the bar whose order equals selectPosition; the beep is queued
                    // whatever that bar does.
                    if (myGamePad.padAPressed)
                    {
                        menuItemSelected();
                        soundEM.addSFX("Arcade Beep 03", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                    }
                    else if (myGamePad.padBPressed)
                    {
                        // exitMenuSystem only clears isActive, so the rest of this frame's Update
                        // still runs.
                        exitMenuSystem();
                    }

                }


                updateVideoLogic();

                switch (currentMenuState)
                {
                    case menuState.MainMainMenu:
                        // Bars are numbered 0 to Count - 1, so that is the selection range; with
                        // three bars, selectPosition stays within 0..2.
                        joyDetector(0, menuItemList.Count() - 1, gameTime, false);
                        updateMainMainSystem(gameTime);
                        break;

                    case menuState.MainMenu:
                        joyDetector(0, menuItemList.Count() - 1, gameTime, false);
                        updateMainMenuSystem(gameTime);
                        break;

                    case menuState.Message:
                        // Message rows are numbered from 1 up to the message count, so the range
                        // is 1..Count.
                        joyDetector(1, coreSaveData.playerMessageData.Count(), gameTime, false);

                        updateMessageSystem(gameTime, myGamePad.padAPressed);

                        // B starts a fade-out back to the main menu. selectPosition is set to 1
                        // here, but the end of the fade sets it to 0, the first bar.
                        if (myGamePad.padBPressed)
                        {
                            soundEM.addSFX("ArcadeAction5", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                            selectPosition = 1;
                            selectPositionB = 1;
                            nextMenuState = menuState.MainMenu;
                            currentTransitionState = transitionState.Exiting;
                        }

                        break;

                    case menuState.DataFragments:
                        // The range comes from listList as addDataFragmentList built it.
                        joyDetector(1, listList.Count(), gameTime, false);

                        updateDataFragmentSystem(gameTime, myGamePad.padAPressed);

                        if (myGamePad.padBPressed)
                        {
                            soundEM.addSFX("ArcadeAction5", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                            selectPosition = 1;
                            selectPositionB = 1;
                            nextMenuState = menuState.MainMenu;
                            currentTransitionState = transitionState.Exiting;
                        }


                        break;

                    case menuState.DataList:
                        // Rows come from addDataList. A on a row that has a refId starts the move
                        // to DataView inside updateDataListSystem.
                        joyDetector(1, listList.Count(), gameTime, false);

                        updateDataListSystem(gameTime, myGamePad.padAPressed);

                        if (myGamePad.padBPressed)
                        {
                            soundEM.addSFX("ArcadeAction5", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                            selectPosition = 1;
                            selectPositionB = 1;
                            nextMenuState = menuState.MainMenu;
                            currentTransitionState = transitionState.Exiting;
                        }

                        break;

                    case menuState.FromGotoDataView:
                        // Waits for the player to be stopped before switching to DataView, which
                        // then hands the pending video on.
                        if (videoPlayer.State == MediaState.Stopped)
                            currentMenuState = menuState.DataView;
                        break;

                    case menuState.DataView:

                        // The pending id is handed on once, and the text gate closes, so the
                        // Continue prompt and the return test both wait for updateVideoLogic to
                        // open it again.
                        if (pendingVideo != -1)
                        {
                            newVideoFile = pendingVideo;
                            pendingVideo = -1;
                            isOkDisplayText = false;
                        }


                        // The Continue prompt shows only for a looping video; a video that does
                        // not loop returns to the menu by itself when it stops.
                        if (videoIsLooping & isOkDisplayText)
                        {
                            addDisplay("ExamineAButton", "UI", new Vector2(985, 570), Vector2.Zero, 0, 1, 0.942f, menuSpriteDM);
                            addSpriteText("Continue:", 1, new Vector2(895, 577), Vector2.Zero);

                        }

                        // The return happens once the video has stopped and text is allowed. It
                        // switches directly to Starting, so the bars grow in again without a
                        // fade-out of this screen.
                        if (videoPlayer.State == MediaState.Stopped & isOkDisplayText)
                        {
                            soundEM.addSFX("ArcadeAction5", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                            selectPosition = 1;
                            selectPositionB = 1;
                            currentMenuState = menuState.MainMenu;
                            currentTransitionState = transitionState.Starting;

                        }
                        else if (myGamePad.padAPressed)
                        {
                            soundEM.addSFX("Arcade Beep 03", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                            videoPlayer.Stop();
                            pendingVideo = 106;//STitle Screen
                        }
                        break;

                    case menuState.DataFragmentsAssemble:

                        // Nothing on the assembly screen runs until the video gate opens.
                        if (isOkDisplayText)
                        {
                            // The right stick moves among fragment slots 1 to 3 without wrapping.
                            // A 0 left over from a previous screen is raised to 1 before it is
                            // passed on.
                            joyDetectorEW(1, 3, gameTime, false);

                            if (selectPosition == 0)
                                selectPosition = 1;

                            DataFragmentDM.currentSelection = selectPosition;
                            // DataFragmentDM owns the selection while assembling: it receives the
                            // slot and the left-stick move in dataMove, and returns the slot to
                            // keep.
                            selectPosition = DataFragmentDM.update(gameTime, dataMove, myGamePad.padAPressed, myGamePad.padBPressed, soundEM, menuSpriteDM);

                            // B leaves only when DataFragmentDM allows it. The fragment list is
                            // rebuilt first so its counts show what was just assembled, and the
                            // list screen fades in again from Starting.
                            if (myGamePad.padBPressed & DataFragmentDM.isOKToExit)
                            {
                                addDataFragmentList();

                                soundEM.addSFX("ArcadeAction5", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                                selectPosition = 1;
                                selectPositionB = 1;
                                currentMenuState = menuState.DataFragments;
                                currentTransitionState = transitionState.Starting;
                            }

                            // Y plays help video 105 through newVideoFile. On the help screen, A
                            // puts 106 there and returns to assembly.
                            if (myGamePad.padYPressed)
                            {
                                soundEM.addSFX("Arcade Beep 03", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                                newVideoFile = 105;
                                currentMenuState = menuState.HelpVideoDataFrag;
                                currentTransitionState = transitionState.Starting;
                            }
                            // When assembly finishes, the bars are rebuilt with
                            // createMenuSystem(false), because the data and fragment counts it
                            // checks may have changed. With a video id the game goes to DataView
                            // to show it; without one it returns to the main menu.
                            if (DataFragmentDM.isComplete)
                            {
                                if (DataFragmentDM.videoId != -1)
                                {
                                    pendingVideo = DataFragmentDM.videoId;
                                    DataFragmentDM.videoId = -1;
                                    currentMenuState = menuState.DataView;
                                    currentTransitionState = transitionState.Starting;
                                    createMenuSystem(false);
                                }
                                else
                                {
                                    // selectPosition 0 is the first bar, and joyProgress 1 lets
                                    // the next stick push act at once.
                                    selectPosition = 0;
                                    joyProgress = 1;//force reset
                                    currentMenuState = menuState.MainMenu;
                                    currentTransitionState = transitionState.Starting;
                                    createMenuSystem(false);
                                }
                            }
                        }
                        break;


                    case menuState.Map:

                        // Same hand-off as DataView: the map's pending id moves to newVideoFile
                        // once and the text gate closes.
                        if (pendingVideo != -1)
                        {
                            newVideoFile = pendingVideo;
                            pendingVideo = -1;
                            isOkDisplayText = false;
                        }

                        // A stops the map video, puts 106 in newVideoFile and returns straight to
                        // the main menu without a fade.
                        if (myGamePad.padAPressed)
                        {
                            soundEM.addSFX("Arcade Beep 03", SoundEffectsManager.soundData.soundEffectType.SFX, false);

                            videoPlayer.Stop();
                            newVideoFile = 106;
                            currentMenuState = menuState.MainMenu;
                            currentTransitionState = transitionState.Starting;
                        }

                        break;


                    case menuState.HelpVideoDataFrag:
                        if (myGamePad.padAPressed)
                        {
                            soundEM.addSFX("ArcadeAction5", SoundEffectsManager.soundData.soundEffectType.SFX, false);

                            newVideoFile = 106;//STitle Screen
                            currentMenuState = menuState.DataFragmentsAssemble;
                            currentTransitionState = transitionState.Starting;
                        }

                        break;

                    case menuState.Inventory:
                        // The range is read from myVariables, the same source addInventoryList
                        // used, so it matches the row count.
                        joyDetector(1, myVariables.checkInventoryCount(), gameTime, false);

                        // Inventory shares the data-list screen; updateDataListSystem picks the
                        // Count, Found At and Name headers when the state is Inventory.
                        updateDataListSystem(gameTime, myGamePad.padAPressed);

                        if (myGamePad.padBPressed)
                        {
                            soundEM.addSFX("ArcadeAction5", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                            selectPosition = 1;
                            selectPositionB = 1;
                            nextMenuState = menuState.MainMenu;
                            currentTransitionState = transitionState.Exiting;
                        }


                        break;


                    case menuState.MessageReply:
                        // Replies are chosen with selectPositionB over 1 to the reply count,
                        // leaving selectPosition, and with it the list highlight, unchanged.
                        joyDetector2(1, currentMessage.replyList.Count(), gameTime, false);

                        updateMessageSystem(gameTime, myGamePad.padAPressed);

                        // B drops back to the message list at once without a fade, and both
                        // selections return to 1.
                        if (myGamePad.padBPressed)
                        {
                            soundEM.addSFX("ArcadeAction5", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                            selectPositionB = 1;
                            selectPosition = 1;
                            currentMenuState = menuState.Message;
                        }

                        break;

                    case menuState.Load:
                        // The range uses loadFiles, which listList was copied from when this
                        // screen was chosen.
                        joyDetector(1, loadFiles.Count(), gameTime, false);

                        updateLoadListSystem(gameTime, myGamePad.padAPressed);

                        if (myGamePad.padBPressed)
                        {
                            soundEM.addSFX("ArcadeAction5", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                            selectPosition = 1;
                            selectPositionB = 1;
                            nextMenuState = menuState.MainMenu;
                            currentTransitionState = transitionState.Exiting;
                        }


                        break;

                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Opens assembly directly for the data item linked to examId. The transition state and
        /// video gate are left as they are, so the screen waits for isOkDisplayText like any other
        /// entry.
        /// </summary>
        public void addExamIDForDataFragStartup(int examId)
        {
            DataFragmentDM.reset(DataFragmentDM.getDataIdFromExam(examId));
            currentMenuState = menuState.DataFragmentsAssemble;
        }

        /// <summary>
        /// Heads for DataView with videoId by way of FromGotoDataView, which waits for the current
        /// video to stop first.
        /// </summary>
        public void addExamIDForDataDisplayStartup(int videoId)
        {
            currentMenuState = menuState.FromGotoDataView;
            pendingVideo = videoId;
        }


        /// <summary>
        /// Opens the map screen and queues id 107, the same id the Current-Map bar uses.
        /// </summary>
        public void addMapStartup()
        {
            currentMenuState = menuState.Map;
            pendingVideo = 107;
        }

        /// <summary>
        /// Only clears isActive and plays a sound. The menu state stays as it was until reset runs.
        /// </summary>
        private void exitMenuSystem()
        {
            isActive = false;
            soundEM.addSFX("ArcadeAction5", SoundEffectsManager.soundData.soundEffectType.SFX, false);
        }


        //BASE PROCESSING - MOVEMENT ANALYSIS
        private void joyDetectorEW(int min, int max, GameTime gameTime, bool allowWrap)
        {

            // Horizontal selector for the assembly screen. dataMove is cleared first, so a
            // left-stick push counts only on the frame the timer fires. If the right stick is
            // neutral, joyProgress is set to 1 so the next push acts at once, but a left-stick
            // push sets it back to 0, so repeated moves wait a full joyLag.
            dataMove = 0;
            // With the default 170 ms lag and 16 ms frames, each frame adds about 0.094, so a held
            // stick moves once every 11 frames.
            joyProgress += (gameTime.ElapsedGameTime.Milliseconds / joyLag.TotalMilliseconds);
            if (joyProgress > 1)
            {
                joyProgress = 0;
                if (myGamePad.joyRightDirection == GamePadControl.direction.E)
                {
                    selectPosition++;
                    if (selectPosition > max)
                    {
                        // The selection clamps at max unless allowWrap is set; every caller in
                        // this class passes false.
                        if (allowWrap)
                            selectPosition = min; else selectPosition = max;
                    }
                }
                else if (myGamePad.joyRightDirection == GamePadControl.direction.W)
                {
                    selectPosition--;
                    if (selectPosition < min)
                    {
                        if (allowWrap)
                            selectPosition = max; else selectPosition = min;
                    }
                }
                else { joyProgress = 1; }

                if (myGamePad.joyLeftDirection == GamePadControl.direction.E)
                {
                    joyProgress = 0;
                    dataMove = 1;
                }
                else if (myGamePad.joyLeftDirection == GamePadControl.direction.W)
                {
                    joyProgress = 0;
                    dataMove = -1;
                }
                else { dataMove = 0; }
            }
        }


        /// <summary>
        /// Vertical selector for selectPosition: south adds one and north subtracts one, clamped to
        /// min..max, or wrapped when allowWrap is set. A max below min is raised to min, so on an
        /// empty list (min 1, count 0) any move leaves the selection at 1.
        /// </summary>
        private void joyDetector(int min, int max, GameTime gameTime, bool allowWrap)
        {
            if (min > max)
                max = min;

            joyProgress += (gameTime.ElapsedGameTime.Milliseconds / joyLag.TotalMilliseconds);
            if (joyProgress > 1)
            {
                joyProgress = 0;
                if (myGamePad.anyDirection == GamePadControl.direction.S | myGamePad.anyDirection == GamePadControl.direction.S)
                {
                    selectPosition++;
                    // Reaching max and passing it both end at max. With min 0 and max 2, a south
                    // push from 1 gives 2, and another push from 2 stays at 2.
                    if (selectPosition >= max)
                    {
                        if (allowWrap)
                            selectPosition = min; else selectPosition = max;
                    }
                }
                else if (myGamePad.anyDirection == GamePadControl.direction.N | myGamePad.anyDirection == GamePadControl.direction.N)
                {
                    selectPosition--;
                    if (selectPosition <= min)
                    {
                        if (allowWrap)
                            selectPosition = max; else selectPosition = min;
                    }
                }
                else { joyProgress = 1; }
            }
        }

        /// <summary>
        /// Same timing as joyDetector but moves selectPositionB for the reply choice, and takes
        /// north or south from either stick.
        /// </summary>
        private void joyDetector2(int min, int max, GameTime gameTime, bool allowWrap)
        {

            joyProgress += (gameTime.ElapsedGameTime.Milliseconds / joyLag.TotalMilliseconds);
            if (joyProgress > 1)
            {
                joyProgress = 0;
                if (myGamePad.joyLeftDirection == GamePadControl.direction.S | myGamePad.joyRightDirection == GamePadControl.direction.S)
                {
                    selectPositionB++;
                    if (selectPositionB > max)
                    {
                        if (allowWrap)
                            selectPositionB = min; else selectPositionB = max;
                    }
                }
                else if (myGamePad.joyLeftDirection == GamePadControl.direction.N | myGamePad.joyRightDirection == GamePadControl.direction.N)
                {
                    selectPositionB--;
                    if (selectPositionB < min)
                    {
                        if (allowWrap)
                            selectPositionB = max; else selectPositionB = min;
                    }
                }
                else { joyProgress = 1; }
            }
        }

        private void menuItemSelected()
        {
            // Finds the bar whose order equals selectPosition and acts on its clip name. List
            // choices build their rows now and start a shrink-out with nextMenuState set.
            // Quit-Game only raises flags and leaves the menu in place. The loop stops at the
            // first match, and nothing happens when no bar matches.
            foreach (menuItem m in menuItemList)
            {
                if (m.order == selectPosition)
                {
                    switch (m.clipName)
                    {
                        case "Messages":
                            nextMenuState = menuState.Message;
                            addMessageList();
                            selectPosition = 1;
                            currentTransitionState = transitionState.Exiting;
                            break;
                        case "Data-Fragments":
                            nextMenuState = menuState.DataFragments;
                            addDataFragmentList();
                            selectPosition = 1;
                            currentTransitionState = transitionState.Exiting;
                            break;
                        case "Data":
                            nextMenuState = menuState.DataList;
                            addDataList();
                            selectPosition = 1;
                            currentTransitionState = transitionState.Exiting;
                            break;
                        case "Current-Map":
                            // Current-Map builds no list; it queues id 107, which the Map screen
                            // moves into newVideoFile.
                            nextMenuState = menuState.Map;
                            pendingVideo = 107;// MAP video
                            selectPosition = 1;
                            currentTransitionState = transitionState.Exiting;
                            break;
                        case "Inventory":
                            nextMenuState = menuState.Inventory;
                            addInventoryList();
                            selectPosition = 1;
                            currentTransitionState = transitionState.Exiting;
                            break;
                        case "Load-Game":
                            // The load screen needs no list building here; its rows are the save
                            // entries already held in loadFiles.
                            nextMenuState = menuState.Load;
                            selectPosition = 1;
                            // listList gets its own copy of loadFiles, so the Clear() of listList
                            // in the other add*List methods leaves loadFiles as it is.
                            listList = new List<listDisplay>(loadFiles);
                            currentTransitionState = transitionState.Exiting;
                            break;
                        case "Quit-Game":
                            quitGame = true;
                            currentError = 10; //no error, but allow full quit out of action opening
                            break;

                    }
                    break;
                }
            }
        }


        /// <summary>
        /// Prepares a fresh opening: first bar selected (0), text gate closed, and a new video
        /// start requested through isFirstPlay. joyProgress of 1 lets the first stick push act at
        /// once. In the Action game state only Load-Game and Quit-Game bars are built; otherwise
        /// the full set is built from the save data.
        /// </summary>
        public void reset(CurrentDisplayManagers.gameMainStateEnum gameState, VariablesPerm passedVariables)
        {
            // Handed over again so DataFragmentDM uses the object coreSaveData holds now, since
            // the public field may have been replaced after Initialize.
            DataFragmentDM.coreData = coreSaveData;

            isFirstPlay = true;
            isOkDisplayText = false;

            selectPosition = 0;

            // The saved stick lag replaces the 170 ms default.
            joyLag = coreSaveData.joyStickLag;
            joyProgress = 1;

            currentMenuState = menuState.MainMenu;
            currentTransitionState = transitionState.Starting;
            myVariables = passedVariables;

            if (gameState == CurrentDisplayManagers.gameMainStateEnum.Action)
                createMenuSystem(true);
            else
                createMenuSystem(false);

        }

        /// <summary>
        /// Opens the message list directly, skipping the main menu. The rows are built, the first
        /// row is selected, and the bars are rebuilt so a later return to the main menu has them.
        /// </summary>
        public void openMessage()
        {
            currentMenuState = menuState.Message;
            addMessageList();
            selectPosition = 1;
            currentTransitionState = transitionState.Starting;
            createMenuSystem(false);


        }

        /// <summary>
        /// Same bar animation as updateMainMenuSystem, but it draws only while the state is
        /// MainMainMenu; drawMenu adds no Select or Back text for this state.
        /// </summary>
        private void updateMainMainSystem(GameTime gameTime)
        {

            switch (currentTransitionState)
            {

                case transitionState.Starting:
                    currentTransitionState = transitionState.Waiting;
                    foreach (menuItem m in menuItemList)
                    {
                        if (m.currentState == menuItem.State.Off)
                        {
                            currentTransitionState = transitionState.Starting;
                            m.timeProgress += gameTime.ElapsedGameTime.Milliseconds / m.stateTime.TotalMilliseconds;
                            if (m.timeProgress > 1)
                            {

                                m.currentState = menuItem.State.Starting;
                                m.timeProgress = 0;
                                m.stateTime = TimeSpan.FromMilliseconds(10);
                            }
                        }
                        else if (m.currentState == menuItem.State.Starting)
                        {
                            currentTransitionState = transitionState.Starting;
                            m.timeProgress += gameTime.ElapsedGameTime.Milliseconds / m.stateTime.TotalMilliseconds;
                            if (m.timeProgress > 1)
                            {
                                m.timeProgress = 0;
                                m.scale += 0.1f;
                                if (m.scale >= 1)
                                {
                                    m.scale = 1;
                                    m.currentState = menuItem.State.Waiting;
                                }
                            }
                        }
                    }
                    break;


                case transitionState.Waiting:
                    break;

                case transitionState.Exiting:
                    currentTransitionState = transitionState.Waiting;
                    foreach (menuItem m in menuItemList)
                    {
                        if (m.currentState != menuItem.State.Off)
                        {
                            currentTransitionState = transitionState.Exiting;
                            m.timeProgress += gameTime.ElapsedGameTime.Milliseconds / m.stateTime.TotalMilliseconds;
                            if (m.timeProgress > 1)
                            {

                                m.timeProgress = 0;
                                m.scale -= 0.1f;
                                if (m.scale <= 0)
                                {
                                    m.scale = 0;
                                    m.currentState = menuItem.State.Off;
                                }
                            }
                        }
                    }
                    if (currentTransitionState == transitionState.Waiting)
                    {
                        currentMenuState = nextMenuState;
                        currentTransitionState = transitionState.Starting;
                    }
                    break;
            }

            //if changing, just eliminate it

            if (currentTransitionState == transitionState.Waiting)
            {
                foreach (menuItem m in menuItemList)
                {
                    if (m.order == selectPosition)
                        m.currentState = menuItem.State.Selected;
                    else
                        m.currentState = menuItem.State.Waiting;
                }
            }
            if (currentMenuState == menuState.MainMainMenu)
            {
                drawMenu();
            }
        }

        /// <summary>
        /// Animates the main-menu bars. Starting assumes it is done and reverts to Starting while
        /// any bar is still Off or growing, so the phase ends only when every bar has reached full
        /// scale. Exiting works the same way in reverse and, once every bar is Off, moves to
        /// nextMenuState.
        /// </summary>
        private void updateMainMenuSystem(GameTime gameTime)
        {
            switch (currentTransitionState)
            {

                case transitionState.Starting:
                    currentTransitionState = transitionState.Waiting;
                    foreach (menuItem m in menuItemList)
                    {
                        // An Off bar waits out its staggered stateTime (700 ms plus 100 per slot),
                        // then stateTime drops to 10 ms, the gap between 0.1 scale steps. Example:
                        // the bar in slot 2 waits 900 ms, then with 16 ms frames grows 0.1 per
                        // frame, about ten frames to full size. stateTime stays at 10 ms
                        // afterwards, so later reopenings skip the stagger until createMenuSystem
                        // runs again.
                        if (m.currentState == menuItem.State.Off)
                        {
                            currentTransitionState = transitionState.Starting;
                            m.timeProgress += gameTime.ElapsedGameTime.Milliseconds / m.stateTime.TotalMilliseconds;
                            if (m.timeProgress > 1)
                            {

                                m.currentState = menuItem.State.Starting;
                                m.timeProgress = 0;
                                m.stateTime = TimeSpan.FromMilliseconds(10);
                            }
                        }
                        else if (m.currentState == menuItem.State.Starting)
                        {
                            currentTransitionState = transitionState.Starting;
                            m.timeProgress += gameTime.ElapsedGameTime.Milliseconds / m.stateTime.TotalMilliseconds;
                            if (m.timeProgress > 1)
                            {
                                m.timeProgress = 0;
                                m.scale += 0.1f;
                                // Scale is clamped to exactly 1 in case the float steps overshoot.
                                if (m.scale >= 1)
                                {
                                    m.scale = 1;
                                    m.currentState = menuItem.State.Waiting;
                                }
                            }
                        }
                    }
                    break;


                case transitionState.Waiting:
                    break;

                case transitionState.Exiting:
                    currentTransitionState = transitionState.Waiting;
                    // Each visible bar shrinks 0.1 per 10 ms step, so with 16 ms frames a full bar
                    // is gone in about ten frames.
                    foreach (menuItem m in menuItemList)
                    {
                        if (m.currentState != menuItem.State.Off)
                        {
                            currentTransitionState = transitionState.Exiting;
                            m.timeProgress += gameTime.ElapsedGameTime.Milliseconds / m.stateTime.TotalMilliseconds;
                            if (m.timeProgress > 1)
                            {

                                m.timeProgress = 0;
                                m.scale -= 0.1f;
                                if (m.scale <= 0)
                                {
                                    m.scale = 0;
                                    m.currentState = menuItem.State.Off;
                                }
                            }
                        }
                    }
                    // The screen changes only once every bar is Off.
                    if (currentTransitionState == transitionState.Waiting)
                    {
                        currentMenuState = nextMenuState;
                        currentTransitionState = transitionState.Starting;
                    }
                    break;
            }

            //if changing, just eliminate it

            if (currentTransitionState == transitionState.Waiting)
            {
                foreach (menuItem m in menuItemList)
                {
                    if (m.order == selectPosition)
                        m.currentState = menuItem.State.Selected;
                    else
                        m.currentState = menuItem.State.Waiting;
                }
            }
            // The state may have just changed to nextMenuState, in which case the bars are not
            // drawn this frame.
            if (currentMenuState == menuState.MainMenu)
            {
                drawMenu();
            }
        }

        /// <summary>
        /// Fade cycle for the data and inventory lists. Starting waits for the video gate and
        /// zeroes the fade. Waiting fades in and draws the list and prompts every frame. Exiting
        /// fades out, then switches to nextMenuState with the first bar (0) selected.
        /// </summary>
        private void updateDataListSystem(GameTime gameTime, bool AButtonPressed)
        {

            switch (currentTransitionState)
            {


                case transitionState.Starting:

                    if (isOkDisplayText)
                    {
                        messageImageProgress = 0;

                        currentTransitionState = transitionState.Waiting;
                    }
                    break;

                case transitionState.Waiting:
                    if (messageImageProgress < 1)
                    {
                        messageImageProgress += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSpan.TotalMilliseconds;
                        if (messageImageProgress > 1)
                            messageImageProgress = 1;
                    }
                    // Multiplying white by the fade level scales all four channels, which fades
                    // alpha-blended sprites and text; at 0.5 every channel is about half of 255.
                    Color myColor = new Color(255, 255, 255, 255) * (float)messageImageProgress;
                    if (currentMenuState == menuState.Inventory)
                        displayDataListBase(displayDisplayList(110, "Count", "Found At", "Name", 10, myColor), AButtonPressed, gameTime, myColor);
                    else
                        displayDataListBase(displayDisplayList(110, "Type", "Source", "Name", 10, myColor), AButtonPressed, gameTime, myColor);
                    break;

                case transitionState.Exiting:

                    if (messageImageProgress > 0)
                    {
                        // ElapsedGameTime.Milliseconds is the whole-millisecond part of the frame
                        // time, so the fade-out advances in whole-millisecond steps while the
                        // fade-in uses TotalMilliseconds.
                        messageImageProgress -= gameTime.ElapsedGameTime.Milliseconds / messageTimeSpan.TotalMilliseconds;
                        if (messageImageProgress < 0)
                        {
                            messageImageProgress = 0;
                        }
                    }
                    else
                        messageImageProgress = 0;

                    Color myColor2 = new Color(255, 255, 255, 255) * (float)messageImageProgress;

                    // The exact test against 0 works because the value above is clamped to 0
                    // whenever it would go negative.
                    if (messageImageProgress == 0)
                    {
                        currentMenuState = nextMenuState;
                        currentTransitionState = transitionState.Starting;
                        selectPosition = 0;
                        joyProgress = 1;//force reset
                    }
                    break;
            }

        }

        /// <summary>
        /// Same fade cycle as the data list, for the fragment list, except that the list stays
        /// drawn while it fades out. Three rows fit at once.
        /// </summary>
        private void updateDataFragmentSystem(GameTime gameTime, bool AButtonPressed)
        {

            switch (currentTransitionState)
            {


                case transitionState.Starting:

                    if (isOkDisplayText)
                    {
                        messageImageProgress = 0;
                        currentTransitionState = transitionState.Waiting;
                    }
                    break;

                case transitionState.Waiting:
                    if (messageImageProgress < 1)
                    {
                        messageImageProgress += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSpan.TotalMilliseconds;
                        if (messageImageProgress > 1)
                            messageImageProgress = 1;
                    }
                    Color myColor = new Color(255, 255, 255, 255) * (float)messageImageProgress;
                    // Rows holding 1 or 2 of 3 fragments come back as -1 from displayDisplayList,
                    // so only other rows offer Assemble.
                    displayDataFragBase(displayDisplayList(110, "Status", "Type", "From", 3, myColor), AButtonPressed, gameTime, myColor);
                    break;

                case transitionState.Exiting:

                    if (messageImageProgress > 0)
                    {
                        messageImageProgress -= gameTime.ElapsedGameTime.Milliseconds / messageTimeSpan.TotalMilliseconds;
                        if (messageImageProgress < 0)
                        {
                            messageImageProgress = 0;
                        }
                    }
                    else
                        messageImageProgress = 0;

                    Color myColor2 = new Color(255, 255, 255, 255) * (float)messageImageProgress;
                    displayDataFragBase(displayDisplayList(110, "Status", "Type", "From", 3, myColor2), AButtonPressed, gameTime, myColor2);
                    if (messageImageProgress == 0)
                    {
                        currentMenuState = nextMenuState;
                        currentTransitionState = transitionState.Starting;
                        selectPosition = 0;
                        joyProgress = 1;//force reset
                    }
                    break;
            }

        }

        /// <summary>
        /// Fade cycle for the message list and the reply screen. Starting here does not zero
        /// messageImageProgress, so the fade-in resumes from its current value, which is 0 after
        /// any completed fade-out.
        /// </summary>
        private void updateMessageSystem(GameTime gameTime, bool AButtonPressed)
        {

            switch (currentTransitionState)
            {


                case transitionState.Starting:

                    if (isOkDisplayText)
                    {
                        currentTransitionState = transitionState.Waiting;
                    }
                    break;

                case transitionState.Waiting:
                    if (messageImageProgress < 1)
                    {
                        messageImageProgress += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSpan.TotalMilliseconds;
                        if (messageImageProgress > 1)
                            messageImageProgress = 1;
                    }
                    Color myColor = new Color(255, 255, 255, 255) * (float)messageImageProgress;
                    // displayMessageBase receives the highlighted message id or -1; on the reply
                    // screen displayDisplayList dims the list.
                    displayMessageBase(displayDisplayList(110, "From", "Status", "Date", 3, myColor), AButtonPressed, gameTime, myColor);
                    break;

                case transitionState.Exiting:

                    if (messageImageProgress > 0)
                    {
                        messageImageProgress -= gameTime.ElapsedGameTime.Milliseconds / messageTimeSpan.TotalMilliseconds;
                        if (messageImageProgress < 0)
                        {
                            messageImageProgress = 0;
                        }
                    }
                    else
                        messageImageProgress = 0;

                    Color myColor2 = new Color(255, 255, 255, 255) * (float)messageImageProgress;
                    displayMessageBase(displayDisplayList(110, "From", "Status", "Date", 3, myColor2), AButtonPressed, gameTime, myColor2);
                    if (messageImageProgress == 0)
                    {
                        currentMenuState = nextMenuState;
                        currentTransitionState = transitionState.Starting;
                        selectPosition = 0;
                        joyProgress = 1;//force reset
                    }
                    break;
            }

        }

        /// <summary>
        /// Rebuilds listList ordered by each message's order value. The loop tries every order from
        /// 1 to maxMessageOrder() + 1 and keeps only the first message that has each order.
        /// Messages with duplicate orders, or orders outside that range, are not listed.
        /// </summary>
        private void addMessageList()
        {
            listList.Clear();
            int counter = 0;
            while (counter <= coreSaveData.maxMessageOrder())
            {
                counter++;
                foreach (MessageData m in coreSaveData.playerMessageData)
                {
                    if (counter == m.order)
                    {
                        listDisplay l = new listDisplay();
                        l.order = counter;
                        l.var1 = m.sentFrom.ToString();
                        l.var2 = m.status.ToString();
                        l.var3 = m.dateText;
                        l.refId = m.id;
                        // Every rebuild starts counter at 50, so the highlight countdown in the
                        // display methods begins again.
                        l.counter = 50;
                        listList.Add(l);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Lists unlocked data items in save order as video entries, numbered from 1. refId comes
        /// from coreSaveData.getDataRefIdBySelectCount with the row's own number, and A passes it
        /// on as the video id to show.
        /// </summary>
        private void addDataList()
        {
            listList.Clear();
            int counter = 0;
            foreach (StoryData.CoreSaveData.userDataCollected u in coreSaveData.dataList)
            {
                if (u.isUnlocked)
                {
                    counter++;

                    listDisplay l = new listDisplay();
                    l.order = counter;
                    l.var1 = "Video";
                    // An examId of 100 labels the source Soldier; every other value shows NA.
                    if(u.examId == 100)
                        l.var2 = "Soldier";
                    else
                        l.var2= "NA";
                    l.var3 = u.dataName;
                    l.refId = coreSaveData.getDataRefIdBySelectCount(counter);
                    l.counter = 50;
                    listList.Add(l);
                }
            }
        }

        /// <summary>
        /// One row per inventory name from myVariables, numbered from 1 in the order given. refId
        /// is -1, so inventory rows never produce a View prompt.
        /// </summary>
        private void addInventoryList()
        {

            listDisplay l = new listDisplay();
            listList.Clear();
            int counter = 0;

            foreach (string s in myVariables.getInventoryList())
            {
                counter++;

                l = new listDisplay();
                l.order = counter;

                // Only the Employee ID row shows a count, countOPP_UserIds() followed by of 4,
                // such as 2 of 4; every other row shows 1.
                if (s == "Employee ID")
                    l.var1 = myVariables.countOPP_UserIds() + " of 4";
                else
                    l.var1 = "1";
                    
                l.var2 = "Old Power Plant";
                l.var3 = s;
                l.refId = -1;
                l.counter = 50;
                listList.Add(l);

            }
        }

        /// <summary>
        /// Lists the data items not yet unlocked, numbered from 1, with their fragment progress.
        /// refId is the dataId handed to DataFragmentDM.reset when Assemble is chosen.
        /// </summary>
        private void addDataFragmentList()
        {
            listList.Clear();
            int counter = 0;
            foreach (StoryData.CoreSaveData.userDataCollected u in coreSaveData.dataList)
            {
                if (!u.isUnlocked)
                {
                    counter++;

                    listDisplay l = new listDisplay();
                    l.order = counter;
                    // Three fragments read Complete, and fewer read like 2 of 3. These exact
                    // strings decide, in displayDisplayList, whether a row returns its refId.
                    if (u.fragmentList.Count() == 3)
                        l.var1 = "Complete";
                    else
                        l.var1 = u.fragmentList.Count().ToString() + " of 3";
                    l.var2 = "Data Fragment";
                    l.var3 = u.dataName;
                    l.refId = u.dataId;
                    l.counter = 50;
                    listList.Add(l);
                }
            }
        }

        /// <summary>
        /// Two-column version of displayDisplayList for save rows: var2 and var3 under headerB and
        /// headerC, on solid header bars. It pages the same way and returns the highlighted row's
        /// refId, or -1 when no row's order equals selectPosition.
        /// </summary>
        private int displayDisplayLoadList(int y, string headerA, string headerB, string headerC, int maxDisplay, Color myColor)
        {
            int selectedId = -1;
            int spaceLine = 35;

            spriteText t = new spriteText();

            t.text = headerB;
            t.position = new Vector2(350, y);
            t.type = 0;
            t.color = myColor;
            spriteTextList.Add(t);

            t = new spriteText();
            t.text = headerC;
            t.position = new Vector2(690, y);
            t.type = 0;
            t.color = myColor;
            spriteTextList.Add(t);

            y += 5;

            int displayCount = 0;

            // While the selection is past the window, displayStart rises one per frame, and the
            // next test pulls it back once it passes selectPosition, so the selected row settles
            // at the top. Example: maxDisplay 6, selectPosition 8: displayStart climbs from 1 to 8
            // over seven frames, then each frame goes to 9 and back to 8.
            if (selectPosition > maxDisplay)
                displayStart++;

            // Moving back up lowers displayStart by one per frame until it reaches the selection.
            if (selectPosition < displayStart)
                displayStart--;

            // The up arrow appears whenever the window does not start at row 1.
            if (displayStart != 1)
                addDisplay("ArrowList", "UI", new Vector2(960, 171), new Vector2(22, 20.5f), 1, 1, 0.742f, menuSpriteDM);

            // The down arrow shows while rows past the window remain. For example, with 7 rows, a
            // maxDisplay of 6 and displayStart at 1, 1 + 6 <= 7 is true.
            if (displayStart + maxDisplay <= listList.Count())
                addDisplay("ArrowList", "UI", new Vector2(960, 238), new Vector2(22, 20.5f), 0, 1, 0.742f, menuSpriteDM);

            // Rows must be in ascending order: the loop skips rows before displayStart and stops
            // after maxDisplay shown rows. Each row lands 35 px below the last, the first one 40
            // px under the header.
            foreach (listDisplay l in listList)
            {
                if (l.order >= displayStart)
                {
                    displayCount++;
                    y += spaceLine;

                    t = new spriteText();
                    t.position = new Vector2(350, y);
                    t.text = l.var2;
                    t.type = 1;
                    t.color = myColor;
                    spriteTextList.Add(t);

                    t = new spriteText();
                    t.position = new Vector2(690, y);
                    t.text = l.var3;
                    t.type = 1;
                    t.color = myColor;
                    spriteTextList.Add(t);

                    // The highlighted row counts its counter down toward 0 and supplies the return
                    // value.
                    if (l.order == selectPosition)
                    {
                        if (l.counter > 0)
                            l.counter--;

                        if (l.counter <= 0)
                        {
                            l.counter = 0;
                        }


                        addDisplay("MessageHeaderSolidSelected", "UI", new Vector2(640, y), new Vector2(301.5f, 0), 0, 1, 0.742f, menuSpriteDM);

                        selectedId = l.refId;
                    }
                    else
                        addDisplay("MessageHeaderSolid", "UI", new Vector2(640, y), new Vector2(301.5f, 0), 0, 1, 0.742f, menuSpriteDM);
                }

                if (displayCount == maxDisplay)
                    break;

            }
            return selectedId;
        }


        /// <summary>
        /// Draws three headers and up to maxDisplay rows of listList for the message, data,
        /// fragment and inventory screens. It returns the refId of the row whose order equals
        /// selectPosition, or -1. Headers and rows use myColor, so the caller's fade applies to all
        /// the text.
        /// </summary>
        private int displayDisplayList(int y, string headerA, string headerB, string headerC, int maxDisplay, Color myColor)
        {
            int selectedId = -1;
            // On the reply screen the list behind the reply box is drawn in a fixed dim grey
            // instead of the fade colour.
            if (currentMenuState == menuState.MessageReply)
                myColor = new Color(100, 100, 100, 100);

            int spaceLine = 35;

            spriteText t = new spriteText();
            t.text = headerA;
            t.position = new Vector2(350, y);
            t.type = 0;
            t.color = myColor;
            spriteTextList.Add(t);

            t = new spriteText();
            t.text = headerB;
            t.position = new Vector2(500, y);
            t.type = 0;
            t.color = myColor;
            spriteTextList.Add(t);

            t = new spriteText();
            t.text = headerC;
            t.position = new Vector2(690, y);
            t.type = 0;
            t.color = myColor;
            spriteTextList.Add(t);

            y += 5;

            int displayCount = 0;

            // Same settling window as displayDisplayLoadList, sharing its displayStart.
            if (selectPosition > maxDisplay)
                displayStart++;

            if (selectPosition < displayStart)
                displayStart--;

            if (displayStart != 1)
                addDisplay("ArrowList", "UI", new Vector2(960, 171), new Vector2(22, 20.5f), 1, 1, 0.742f, menuSpriteDM);

            if (displayStart + maxDisplay <= listList.Count())
                addDisplay("ArrowList", "UI", new Vector2(960, 238), new Vector2(22, 20.5f), 0, 1, 0.742f, menuSpriteDM);

            foreach (listDisplay l in listList)
            {
                if (l.order >= displayStart)
                {
                    displayCount++;
                    y += spaceLine;

                    t = new spriteText();
                    t.position = new Vector2(350, y);
                    t.text = l.var1;
                    t.type = 1;
                    t.color = myColor;
                    spriteTextList.Add(t);

                    t = new spriteText();
                    t.position = new Vector2(500, y);
                    t.text = l.var2;
                    t.type = 1;
                    t.color = myColor;
                    spriteTextList.Add(t);

                    t = new spriteText();
                    t.position = new Vector2(690, y);
                    t.text = l.var3;
                    t.type = 1;
                    t.color = myColor;
                    spriteTextList.Add(t);

                    // For the highlighted row, refId becomes the result unless var1 reads 1 of 3
                    // or 2 of 3. A fragment row with two pieces therefore gives -1, while
                    // Complete, 0 of 3, sender names and Video all pass.
                    if (l.order == selectPosition)
                    {
                        if (l.counter > 0)
                            l.counter--;

                        if (l.counter <= 0)
                        {
                            l.counter = 0;
                        }

                        //Messages need to options - datafragments handle their selection seperately
                        if ((l.var1 != "1 of 3") & (l.var1 != "2 of 3"))
                            selectedId = l.refId;

                        addDisplay("MessageHeaderSelected", "UI", new Vector2(640, y), new Vector2(301.5f, 0), 0, 1, 0.742f, menuSpriteDM);
                    }
                    else
                        addDisplay("MessageHeader", "UI", new Vector2(640, y), new Vector2(301.5f, 0), 0, 1, 0.742f, menuSpriteDM);
                }
                if (displayCount == maxDisplay)
                    break;

            }
            return selectedId;
        }




        /// <summary>
        /// Queues text in the default white with no fade, so button prompts stay at full strength
        /// while lists fade.
        /// </summary>
        private void addSpriteText(string text, int textType, Vector2 position, Vector2 origin)
        {
            spriteText s = new spriteText();
            s.text = text;
            s.position = position;
            s.origin = origin;
            s.type = textType;
            spriteTextList.Add(s);

        }

        /// <summary>
        /// Shows the Back prompt always, and the Assemble prompt only for a selectable row. A
        /// resets DataFragmentDM to that data id and switches straight to DataFragmentsAssemble,
        /// leaving currentTransitionState at Waiting.
        /// </summary>
        private void displayDataFragBase(int dataId, bool AButtonPressed, GameTime gameTime, Color myColor)
        {
            addSpriteText("Back", 1, new Vector2(345, 572), Vector2.Zero);
            addDisplay("BButton", "UI", new Vector2(305, 570), Vector2.Zero, 0, 1, 0.942f, menuSpriteDM);

            if (dataId != -1)
            {
                addDisplay("ExamineAButton", "UI", new Vector2(985, 570), Vector2.Zero, 0, 1, 0.942f, menuSpriteDM);
                addSpriteText("Assemble", 1, new Vector2(895, 577), Vector2.Zero);

                if (AButtonPressed)
                {
                    DataFragmentDM.reset(dataId);
                    currentMenuState = menuState.DataFragmentsAssemble;
                }
            }
        }

        /// <summary>
        /// A on a row that has a refId queues that id as pendingVideo and starts the fade-out
        /// toward DataView, where the id is handed on to newVideoFile.
        /// </summary>
        private void displayDataListBase(int dataId, bool AButtonPressed, GameTime gameTime, Color myColor)
        {
            addSpriteText("Back", 1, new Vector2(345, 572), Vector2.Zero);
            addDisplay("BButton", "UI", new Vector2(305, 570), Vector2.Zero, 0, 1, 0.942f, menuSpriteDM);

            if (dataId != -1)
            {
                addDisplay("ExamineAButton", "UI", new Vector2(985, 570), Vector2.Zero, 0, 1, 0.942f, menuSpriteDM);
                addSpriteText("View", 1, new Vector2(930, 577), Vector2.Zero);

                if (AButtonPressed)
                {
                    pendingVideo = dataId;
                    nextMenuState = menuState.DataView;
                    currentTransitionState = transitionState.Exiting;
                }
            }
        }



        /// <summary>
        /// The Load prompt shows every frame, even when no row is highlighted. A copies dataId into
        /// loadNewLevel, and that value can be -1.
        /// </summary>
        private void displayLoadListBase(int dataId, bool AButtonPressed, GameTime gameTime, Color myColor)
        {
            addSpriteText("Back", 1, new Vector2(345, 572), Vector2.Zero);
            addDisplay("BButton", "UI", new Vector2(305, 570), Vector2.Zero, 0, 1, 0.942f, menuSpriteDM);

            addDisplay("ExamineAButton", "UI", new Vector2(985, 570), Vector2.Zero, 0, 1, 0.942f, menuSpriteDM);
            addSpriteText("Load", 1, new Vector2(930, 577), Vector2.Zero);

            if (AButtonPressed)
            {
                loadNewLevel = dataId;
            }

        }

        /// <summary>
        /// Same fade cycle as updateDataListSystem, for the save list, with six rows per page.
        /// </summary>
        private void updateLoadListSystem(GameTime gameTime, bool AButtonPressed)
        {

            switch (currentTransitionState)
            {


                case transitionState.Starting:

                    if (isOkDisplayText)
                    {
                        messageImageProgress = 0;

                        currentTransitionState = transitionState.Waiting;
                    }
                    break;

                case transitionState.Waiting:
                    if (messageImageProgress < 1)
                    {
                        messageImageProgress += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSpan.TotalMilliseconds;
                        if (messageImageProgress > 1)
                            messageImageProgress = 1;
                    }
                    Color myColor = new Color(255, 255, 255, 255) * (float)messageImageProgress;
                    displayLoadListBase(displayDisplayLoadList(110, "Order", "Name", "Date", 6, myColor), AButtonPressed, gameTime, myColor);
                    break;

                case transitionState.Exiting:

                    if (messageImageProgress > 0)
                    {
                        messageImageProgress -= gameTime.ElapsedGameTime.Milliseconds / messageTimeSpan.TotalMilliseconds;
                        if (messageImageProgress < 0)
                        {
                            messageImageProgress = 0;
                        }
                    }
                    else
                        messageImageProgress = 0;

                    Color myColor2 = new Color(255, 255, 255, 255) * (float)messageImageProgress;
                    if (messageImageProgress == 0)
                    {
                        currentMenuState = nextMenuState;
                        currentTransitionState = transitionState.Starting;
                        selectPosition = 0;
                        joyProgress = 1;//force reset
                    }
                    break;
            }

        }

        /// <summary>
        /// Draws the message box and Back prompt. On the Message screen it adds the highlighted
        /// message with its sender head and Reply prompt; on the reply screen it adds the reply
        /// choices and Send prompt. Choosing and sending a reply change the message's status in
        /// place, and sending rebuilds the list.
        /// </summary>
        private void displayMessageBase(int messageId, bool AButtonPressed, GameTime gameTime, Color myColor)
        {
            int spaceTest = 0;

            // Fewer messages means fewer header rows, so the boxes and text move up: one message
            // shifts them 70 px, two by 35, three by 15, and four or more not at all. Example:
            // with one message the box sits at y 200 instead of 270.
            if (coreSaveData.playerMessageData.Count() == 1)
                spaceTest = 70;
            else if (coreSaveData.playerMessageData.Count() == 2)
                spaceTest = 35;
            else if (coreSaveData.playerMessageData.Count() == 3)
                spaceTest = 15;


            // The reply box appears only on the reply screen, below the message box.
            if (currentMenuState == menuState.MessageReply)
                addDisplayPlusColor("MessageBoxReply", "UI", new Vector2(640, 390 - spaceTest), new Vector2(306.5f, 0), 0, 1, 0.742f, myColor, menuSpriteDM);

            addDisplayPlusColor("MessageBox", "UI", new Vector2(640, 270 - spaceTest), new Vector2(301.5f, 0), 0, 1, 0.742f, myColor, menuSpriteDM);

            addSpriteText("Back", 1, new Vector2(345, 572), Vector2.Zero);
            addDisplay("BButton", "UI", new Vector2(305, 570), Vector2.Zero, 0, 1, 0.942f, menuSpriteDM);

            spriteText t = new spriteText();

            if ((messageId != -1) & (currentMenuState == menuState.Message))
            {
                // The message is looked up by id every frame; an id of -1 in the result skips the
                // text, the head and the Reply prompt.
                MessageData m = new MessageData();
                m = coreSaveData.getMessageById(messageId);
                if (m.id != -1)
                {
                    t = new spriteText();
                    // Wrapped to 580 px in the condensed font.
                    t.text = parseText(m.message, myFontCondensed, 580);
                    t.position = new Vector2(350, 280 - spaceTest);
                    t.type = 1;
                    t.color = myColor;
                    spriteTextList.Add(t);

                    Vector2 position = Vector2.Zero;
                    // The sender's head slides in from x -425 as the fade rises, eased by
                    // SmoothStep. At fade 0.5 it is halfway, at -197.5 on the way to 30, and at 1
                    // it rests at its final spot.
                    if (m.sentFrom == MessageData.from.Sterling)
                    {
                        position = Vector2.SmoothStep(new Vector2(-425, 140), new Vector2(30, 140), (float)messageImageProgress);
                        addDisplayPlusColor("SterlingHead", "UI", position, Vector2.Zero, 0, 1, 0.742f, myColor, menuSpriteDM);
                    }
                    else if (m.sentFrom == MessageData.from.Niles)
                    {
                        position = Vector2.SmoothStep(new Vector2(-425, 110), new Vector2(40, 110), (float)messageImageProgress);
                        addDisplayPlusColor("NilesHead", "UI", position, Vector2.Zero, 0, 1, 0.742f, myColor, menuSpriteDM);
                    }
                    else if (m.sentFrom == MessageData.from.Warrenn)
                    {
                        position = Vector2.SmoothStep(new Vector2(-425, 110), new Vector2(40, 110), (float)messageImageProgress);
                        addDisplayPlusColor("WarrennHead", "UI", position, Vector2.Zero, 0, 1, 0.742f, myColor, menuSpriteDM);
                    }

                    // A New or Read message that has replies is marked Read and offers Reply. A
                    // copies it into currentMessage and switches to MessageReply without a fade.
                    // Any other status, such as Reply after an answer, gets no prompt.
                    if (((m.status == MessageData.messageStatus.New) | (m.status == MessageData.messageStatus.Read)) & m.replyList.Count() > 0)
                    {
                        m.status = MessageData.messageStatus.Read;
                        addDisplay("ExamineAButton", "UI", new Vector2(985, 570), Vector2.Zero, 0, 1, 0.942f, menuSpriteDM);
                        addSpriteText("Reply", 1, new Vector2(925, 577), Vector2.Zero);
                        if (AButtonPressed)
                        {
                            currentMessage = m;
                            currentMenuState = menuState.MessageReply;
                        }
                    }
                }

                // When getReplyText returns anything other than NOTFOUND, the chosen reply is
                // shown in wheat at y 315 with an arrow prefix.
                string replyText = m.getReplyText();
                if (replyText != "NOTFOUND")
                {
                    int repliesPositionY = 315;

                    t = new spriteText();
                    t.text = parseText("=> " + replyText, myFontCondensed, 600);
                    t.color = Color.Wheat;
                    t.position = new Vector2(370, repliesPositionY);
                    t.type = 1;
                    spriteTextList.Add(t);

                }

            }
            else if (currentMenuState == menuState.MessageReply)
            {
                t = new spriteText();
                t.text = parseText(currentMessage.message, myFontCondensed, 600);
                t.position = new Vector2(350, 280 - spaceTest);
                t.type = 1;
                spriteTextList.Add(t);

                int repliesPositionY = 400;
                // Replies stack 25 px apart from y 400 minus the shift. The one whose replyId
                // equals selectPositionB sits at x 350 in white, and the rest are indented to 370
                // in grey.
                foreach (MessageData.replyMessage r in currentMessage.replyList)
                {
                    t = new spriteText();
                    t.text = parseText(r.text, myFontCondensed, 600);
                    if (r.replyId == selectPositionB)
                    {
                        t.position = new Vector2(350, repliesPositionY - spaceTest);
                    }
                    else
                    {
                        t.color = new Color(160, 160, 160, 255);
                        t.position = new Vector2(370, repliesPositionY - spaceTest);
                    }
                    t.type = 1;
                    spriteTextList.Add(t);
                    repliesPositionY += 25;
                }

                // Sending records the highlighted reply, sets the status to Reply and rebuilds
                // listList so the Status column updates, then returns to the message list.
                if (AButtonPressed)
                {
                    currentMessage.selectReply(selectPositionB);
                    currentMessage.status = MessageData.messageStatus.Reply;
                    addMessageList();
                    currentMenuState = menuState.Message;
                }

                // On the reply screen the head is drawn at its resting spot in full colour,
                // without the slide.
                if (currentMessage.sentFrom == MessageData.from.Sterling)
                    addDisplay("SterlingHead", "UI", new Vector2(30, 140), Vector2.Zero, 0, 1, 0.742f, menuSpriteDM);
                else if (currentMessage.sentFrom == MessageData.from.Niles)
                    addDisplay("NilesHead", "UI", new Vector2(40, 110), Vector2.Zero, 0, 1, 0.742f, menuSpriteDM);
                else if (currentMessage.sentFrom == MessageData.from.Warrenn)
                    addDisplay("WarrennHead", "UI", new Vector2(40, 110), Vector2.Zero, 0, 1, 0.742f, menuSpriteDM);



                addDisplay("ExamineAButton", "UI", new Vector2(985, 570), Vector2.Zero, 0, 1, 0.942f, menuSpriteDM);
                addSpriteText("Send", 1, new Vector2(925, 577), Vector2.Zero);
            }
        }

        /// <summary>
        /// Draws a fixed three-column table of every message at once, with no paging or selection,
        /// and below it only the last message's text wrapped to 600 px; with no messages that text
        /// is blank.
        /// </summary>
        private void addMessages()
        {
            int y = 110;
            int spaceLine = 35;

            spriteText t = new spriteText();
            t.text = "From";
            t.position = new Vector2(350, y);
            t.type = 0;
            spriteTextList.Add(t);

            t = new spriteText();
            t.text = "Status";
            t.position = new Vector2(500, y);
            t.type = 0;
            spriteTextList.Add(t);

            t = new spriteText();
            t.text = "Sent";
            t.position = new Vector2(690, y);
            t.type = 0;
            spriteTextList.Add(t);

            y += 5;

            string textMessage = "";

            foreach (MessageData m in coreSaveData.playerMessageData)
            {
                y += spaceLine;

                t = new spriteText();
                t.text = m.sentFrom.ToString();
                t.position = new Vector2(350, y);
                t.type = 1;
                spriteTextList.Add(t);

                t = new spriteText();
                t.text = m.status.ToString();
                t.position = new Vector2(500, y);
                t.type = 1;
                spriteTextList.Add(t);

                t = new spriteText();
                t.text = m.dateText;
                t.position = new Vector2(690, y);
                t.type = 1;
                spriteTextList.Add(t);

                textMessage = m.message;

            }
            t = new spriteText();
            textMessage = parseText(textMessage, myFontCondensed, 600);
            t.text = textMessage;
            t.position = new Vector2(330, 290);
            t.type = 1;
            spriteTextList.Add(t);

        }


        /// <summary>
        /// Rebuilds the bars. Each bar included takes the next order number from 0, sits 70 px
        /// below the one before it from y 170, and waits 700 ms plus 100 ms per slot before
        /// growing, so bars appear top to bottom. Quit-Game comes last in both branches.
        /// </summary>
        private void createMenuSystem(bool isAction)
        {
            menuItemList.Clear();
            int offset, counter;
            menuItem m;

            // Action mode offers only Load-Game, when saves exist, and Quit-Game. Example: with
            // saves, Load-Game is slot 0 at y 170 and Quit-Game slot 1 at y 260; without saves,
            // Quit-Game is slot 0 at y 190.
            if (isAction)
            {

                offset = 70;
                counter = 0;

                m = new menuItem();

                if (loadFiles.Count != 0)
                {
                    m = new menuItem();
                    m.order = counter;
                    m.basePosition = new Vector2(640, 170 + (offset * counter));
                    m.clipName = "Load-Game";
                    m.clipOrigin = new Vector2(109.5f, 12.5f);
                    m.isSelected = false;
                    m.stateTime = TimeSpan.FromMilliseconds(700 + (100 * counter));
                    m.timeProgress = 0;
                    m.scale = 0;
                    m.currentState = menuItem.State.Off;
                    menuItemList.Add(m);
                    counter++;
                }

                m = new menuItem();
                m.order = counter;
                m.basePosition = new Vector2(640, 190 + (offset * counter));
                m.clipName = "Quit-Game";
                m.clipOrigin = new Vector2(104f, 13);
                m.isSelected = false;
                m.stateTime = TimeSpan.FromMilliseconds(700 + (100 * counter));
                m.timeProgress = 0;
                m.scale = 0;
                m.currentState = menuItem.State.Off;
                menuItemList.Add(m);

            }
            else
            {

                // Each section appears only when the save data has something for it. Example:
                // messages and inventory alone give Messages in slot 0 at y 170, Inventory in slot
                // 1 at y 240, and Quit-Game in slot 2 at y 310 with a 900 ms delay.
                counter = 0;
                // This first item object is added only when messages exist; otherwise the next
                // section creates its own.
                m = new menuItem();

                offset = 70;
                if (coreSaveData.playerMessageData.Count() > 0)
                {
                    m.order = counter;
                    m.basePosition = new Vector2(640, 170 + (offset * counter));
                    m.clipName = "Messages";
                    m.clipOrigin = new Vector2(99.5f, 12.5f);
                    m.isSelected = false;
                    m.stateTime = TimeSpan.FromMilliseconds(700 + (100 * counter));
                    m.timeProgress = 0;
                    m.currentState = menuItem.State.Off;
                    m.scale = 0;
                    menuItemList.Add(m);
                    counter++;
                }


                if (coreSaveData.hasData() != 0)
                {
                    m = new menuItem();
                    m.order = counter;
                    m.basePosition = new Vector2(640, 170 + (offset * counter));
                    m.clipName = "Data";
                    m.clipOrigin = new Vector2(49, 11.5f);
                    m.isSelected = false;
                    m.stateTime = TimeSpan.FromMilliseconds(700 + (100 * counter));
                    m.timeProgress = 0;
                    m.scale = 0;
                    m.currentState = menuItem.State.Off;
                    menuItemList.Add(m);
                    counter++;
                }


                if (coreSaveData.hasDataFragments() != 0)
                {
                    m = new menuItem();
                    m.order = counter;
                    m.basePosition = new Vector2(640, 170 + (offset * counter));
                    m.clipName = "Data-Fragments";
                    m.clipOrigin = new Vector2(169f, 12.5f);
                    m.isSelected = false;
                    m.stateTime = TimeSpan.FromMilliseconds(700 + (100 * counter));
                    m.timeProgress = 0;
                    m.scale = 0;
                    m.currentState = menuItem.State.Off;
                    menuItemList.Add(m);
                    counter++;
                }


                if (coreSaveData.mapId != -1)
                {
                    m = new menuItem();
                    m.order = counter;
                    m.basePosition = new Vector2(640, 170 + (offset * counter));
                    m.clipName = "Current-Map";
                    m.clipOrigin = new Vector2(131, 12.5f);
                    m.isSelected = false;
                    m.stateTime = TimeSpan.FromMilliseconds(700 + (100 * counter));
                    m.timeProgress = 0;
                    m.scale = 0;
                    m.currentState = menuItem.State.Off;
                    menuItemList.Add(m);
                    counter++;
                }

                //inventory
                if (myVariables.checkInventoryCount() != 0)
                {

                    m = new menuItem();
                    m.order = counter;
                    m.basePosition = new Vector2(640, 170 + (offset * counter));
                    m.clipName = "Inventory";
                    m.clipOrigin = new Vector2(101f, 12.5f);
                    m.isSelected = false;
                    m.stateTime = TimeSpan.FromMilliseconds(700 + (100 * counter));
                    m.timeProgress = 0;
                    m.scale = 0;
                    m.currentState = menuItem.State.Off;
                    menuItemList.Add(m);
                    counter++;
                }

                //load possile
                if (loadFiles.Count != 0)
                {
                    m = new menuItem();
                    m.order = counter;
                    m.basePosition = new Vector2(640, 170 + (offset * counter));
                    m.clipName = "Load-Game";
                    m.clipOrigin = new Vector2(109.5f, 12.5f);
                    m.isSelected = false;
                    m.stateTime = TimeSpan.FromMilliseconds(700 + (100 * counter));
                    m.timeProgress = 0;
                    m.scale = 0;
                    m.currentState = menuItem.State.Off;
                    menuItemList.Add(m);
                    counter++;
                }

                m = new menuItem();
                m.order = counter;
                m.basePosition = new Vector2(640, 170 + (offset * counter));
                m.clipName = "Quit-Game";
                m.clipOrigin = new Vector2(104f, 13);
                m.isSelected = false;
                m.stateTime = TimeSpan.FromMilliseconds(700 + (100 * counter));
                m.timeProgress = 0;
                m.scale = 0;
                m.currentState = menuItem.State.Off;
                menuItemList.Add(m);
            }
        }

        /// <summary>
        /// Drives playback from the player's state each frame and opens isOkDisplayText. A stopped
        /// player with isFirstPlay set starts myVideoFile afresh and closes the gate. A stopped
        /// looping video restarts with the gate open. Any other stop opens the gate, and a playing
        /// video opens it after its first second.
        /// </summary>
        private void updateVideoLogic()
        {
            if ((videoPlayer.State == MediaState.Stopped) & (isFirstPlay))
            {
                isOkDisplayText = false;
                isFirstPlay = false;
                // The player's own loop flag stays off; looping is done here by restarting the
                // video on each stop, which also opens the text gate.
                videoPlayer.IsLooped = false;
                if (isLoop)
                    videoIsLooping = true;
                else
                    videoIsLooping = false;
                videoPlaying = false;

                // A failed Play leaves videoPlaying false and sets isFirstPlay again, so the start
                // is retried on the next frame.
                try
                {
                    videoPlayer.Play(myVideoFile);
                    videoPlaying = true;
                }
                catch (Exception)
                {
                    System.Console.WriteLine("Some sort of error here");
                    isFirstPlay = true;
                }
            }
            else if ((videoPlayer.State == MediaState.Stopped) & (!isFirstPlay) & (videoIsLooping))
            {
                videoPlayer.Play(myVideoFile);
                videoPlaying = true;
                isOkDisplayText = true;
          
            }

            else if (videoPlayer.State == MediaState.Stopped)
            {
                isOkDisplayText = true;
            }
            else if (videoPlaying)
            {
                // PlayPosition.Seconds is the seconds part of the position, which reaches 1 one
                // second into playback.
                if ((videoPlayer.PlayPosition.Seconds >= 1) & (!isOkDisplayText))
                    isOkDisplayText = true;
            }

        }
        /// <summary>
        /// Draws the current video frame at depth 0.52, which FrontToBack sorting places below the
        /// UI sprites (0.742 and up) and the text (0.85). A video that does not loop is drawn only
        /// once isFirstPlay is false; if it is still true here, it is cleared instead of drawing.
        /// </summary>
        private void playVideo()
        {
            if (videoPlaying)
            {
                if (videoIsLooping)
                {
                    videoTexture = videoPlayer.GetTexture();
                    spriteBatch.Draw(videoTexture, videoPosition, videoRect, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.52f);

                }
                else if (!isFirstPlay)
                {
                    try
                    {
                        videoTexture = videoPlayer.GetTexture();
                        spriteBatch.Draw(videoTexture, videoPosition, videoRect, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.52f);
                    }
                    catch
                    {
                        System.Console.WriteLine("SOmething is amiss");
                    }
                }
                else
                    isFirstPlay = false;

            }
        }

        /// <summary>
        /// Returns half the measured size of text in the font for textType (0 header, 1 condensed,
        /// anything else regular), used as an origin to centre it; when center is false it returns
        /// zero.
        /// </summary>
        private Vector2 centerText(bool center, string text, int textType)
        {
            if (!center)
                return Vector2.Zero;

            Vector2 stringOrigin = myFont.MeasureString(text) / 2;
            if (textType == 0)
                return myFontHeader.MeasureString(text) / 2;
            else if (textType == 1)
                return myFontCondensed.MeasureString(text) / 2;
            else
                return myFont.MeasureString(text) / 2;

        }


        /// <summary>
        /// Greedy word wrap. Before a word is added, the current line plus that word is measured,
        /// and if it is wider than width the line is closed with a newline. Words carry a trailing
        /// space. Example: at width 100 with two words each 60 wide, the second word starts a new
        /// line. A null text gives an empty string.
        /// </summary>
        private string parseText(string text, SpriteFont myFont, int width)
        {
            if (text is string)
            {
                string line = string.Empty;
                string returnString = string.Empty;
                string[] wordArray = text.Split(' ');

                foreach (string word in wordArray)
                {
                    if (myFont.MeasureString(line + word).X > width)
                    {
                        returnString += line + '\n';
                        line = string.Empty;
                    }

                    line += word + ' ';
                }

                return returnString + line;
            }
            else return "";
        }


        /// <summary>
        /// Draws the queued text only while isOkDisplayText is true: first in its own colour at
        /// depth 0.851, then a black copy offset 2 px right and down at 0.85, which sorts just
        /// beneath it as a drop shadow.
        /// </summary>
        private void drawUISprite()
        {

            if (isOkDisplayText)
            {
                foreach (spriteText t in spriteTextList)
                {
                    if (t.type == 0)
                    {
                        spriteBatch.DrawString(myFontHeader, t.text, t.position, t.color, 0, t.origin, 1, SpriteEffects.None, 0.851f);
                        spriteBatch.DrawString(myFontHeader, t.text, t.position + new Vector2(2, 2), Color.Black, 0, t.origin, 1, SpriteEffects.None, 0.85f);
                    }
                    else if (t.type == 1)
                    {
                        spriteBatch.DrawString(myFontCondensed, t.text, t.position, t.color, 0, t.origin, 1, SpriteEffects.None, 0.851f);
                        spriteBatch.DrawString(myFontCondensed, t.text, t.position + new Vector2(2, 2), Color.Black, 0, t.origin, 1, SpriteEffects.None, 0.85f);
                    }
                    else if (t.type == 2)
                    {
                        spriteBatch.DrawString(myFont, t.text, t.position, t.color, 0, t.origin, 1, SpriteEffects.None, 0.851f);
                        spriteBatch.DrawString(myFont, t.text, t.position + new Vector2(2, 2), Color.Black, 0, t.origin, 1, SpriteEffects.None, 0.85f);
                    }
                    else if (t.type == 3)
                    {
                        spriteBatch.DrawString(myFontMono, t.text, t.position, t.color, 0, t.origin, 1, SpriteEffects.None, 0.851f);
                        spriteBatch.DrawString(myFontMono, t.text, t.position + new Vector2(2, 2), Color.Black, 0, t.origin, 1, SpriteEffects.None, 0.85f);
                    }


                }
            }
        }

        /// <summary>
        /// Linear search of myCurrentTextures by name on every draw; a missing name is logged and
        /// the texture of a new TextureData is returned.
        /// </summary>
        private Texture2D getTexture(string textureName)
        {
            foreach (TextureData t in myCurrentTextures)
            {
                if (t.textureName == textureName)
                {
                    return t.texture;
                }
            }

            TextureData temp = new TextureData();
            System.Console.WriteLine("Error 341:1 - Texture not found = " + textureName);
            return temp.texture;
        }

        /// <summary>
        /// Returns every pooled entry to its defaults and hides it at the start of each Update, so
        /// sprites not added again this frame are not drawn. addDisplay sets no colour, so it keeps
        /// the White set here.
        /// </summary>
        private void resetDisplayList()
        {
            foreach (DisplayDataGameVersion d in menuSpriteDM.displayList)
            {
                d.scale = 1;
                d.rotation = 0;
                d.alpha = 255;
                d.depth = 0.5f;
                d.origin = Vector2.Zero;
                d.myColor = Color.White;
                d.baseImageName = "";
                d.currentFrame = 0;
                d.objectType = DisplayDataGameVersion.ObjectTypeEnum.Effect;
                d.objectId = -1;
                d.examId = -1;
                d.spriteWidthOverride = 0;
                d.isDisplayed = false;
            }
        }

        //poor mans menuSprite.
        private void addDisplay(string clip, string texture, Vector2 position, Vector2 origin, float rotation, float scale, float depth, SpriteDisplayDataManager menuSpriteDM)
        {
            // Takes the next pooled entry and sets its clip, texture, position, rotation, scale,
            // depth and origin, with frame 0; the colour is left as it is.
            d = menuSpriteDM.getNextAvailableDisplay();
            d.baseImageName = clip;
            d.currentFrame = 0;
            d.textureName = texture;
            d.position = position;
            d.rotation = rotation;
            d.scale = scale;
            d.depth = depth;
            d.origin = origin;
        }

        private void addDisplayPlusColor(string clip, string texture, Vector2 position, Vector2 origin, float rotation, float scale, float depth, Color myColor, SpriteDisplayDataManager menuSpriteDM)
        {
            // Same as addDisplay but also sets the colour; this is how faded message boxes and
            // heads follow messageImageProgress.
            d = menuSpriteDM.getNextAvailableDisplay();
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

        /// <summary>
        /// Adds the bar sprites for the main menus: each bar at its current scale, in the
        /// highlighted version when Selected, with its label at a depth 0.001 higher so it sorts on
        /// top. The A/B prompts appear only once the bars are idle, and only MainMenu adds the
        /// Select and Back text.
        /// </summary>
        private void drawMenu()
        {
            switch (currentMenuState)
            {
                case menuState.MainMenu:
                    foreach (menuItem m in menuItemList)
                    {
                        if (m.currentState == menuItem.State.Selected)
                            addDisplay("MenuBarSelected", "UI", m.basePosition, new Vector2(226, 29), 0, m.scale, 0.94f, menuSpriteDM);
                        else
                            addDisplay("MenuBar", "UI", m.basePosition, new Vector2(226, 29), 0, m.scale, 0.94f, menuSpriteDM);

                        addDisplay(m.clipName, "UI", m.basePosition, m.clipOrigin, 0, m.scale, 0.941f, menuSpriteDM);
                    }

                    if (currentTransitionState == transitionState.Waiting)
                    {
                        addDisplay("ExamineAButton", "UI", new Vector2(985, 570), Vector2.Zero, 0, 1, 0.942f, menuSpriteDM);
                        addDisplay("BButton", "UI", new Vector2(305, 570), Vector2.Zero, 0, 1, 0.942f, menuSpriteDM);
                        addSpriteText("Select", 1, new Vector2(925, 577), Vector2.Zero);
                        addSpriteText("Back", 1, new Vector2(345, 572), Vector2.Zero);
                    }
                    break;

                case menuState.Message:
                    addDisplay("MessageHeader", "UI", new Vector2(640, 148), new Vector2(301.5f, 0), 0, 1, 0.742f, menuSpriteDM);
                    addDisplay("MessageHeader", "UI", new Vector2(640, 183), new Vector2(301.5f, 0), 0, 1, 0.742f, menuSpriteDM);
                    addDisplay("MessageHeader", "UI", new Vector2(640, 218), new Vector2(301.5f, 0), 0, 1, 0.742f, menuSpriteDM);
                    addDisplay("MessageBoxReply", "UI", new Vector2(640, 390), new Vector2(306.5f, 0), 0, 1, 0.742f, menuSpriteDM);
                    addDisplay("MessageBox", "UI", new Vector2(640, 270), new Vector2(301.5f, 0), 0, 1, 0.742f, menuSpriteDM);
                    break;

                case menuState.MainMainMenu:
                    foreach (menuItem m in menuItemList)
                    {
                        if (m.currentState == menuItem.State.Selected)
                            addDisplay("MenuBarSelected", "UI", m.basePosition, new Vector2(226, 29), 0, m.scale, 0.94f, menuSpriteDM);
                        else
                            addDisplay("MenuBar", "UI", m.basePosition, new Vector2(226, 29), 0, m.scale, 0.94f, menuSpriteDM);

                        addDisplay(m.clipName, "UI", m.basePosition, m.clipOrigin, 0, m.scale, 0.941f, menuSpriteDM);
                    }

                    if (currentTransitionState == transitionState.Waiting)
                    {
                        addDisplay("ExamineAButton", "UI", new Vector2(985, 570), Vector2.Zero, 0, 1, 0.942f, menuSpriteDM);
                        addDisplay("BButton", "UI", new Vector2(305, 570), Vector2.Zero, 0, 1, 0.942f, menuSpriteDM);
                    }
                    break;
            }

        }

        /// <summary>
        /// Renders only while active, after clearing to black: pooled sprites marked displayed,
        /// then text, then the video frame, all in one FrontToBack batch so depth alone decides
        /// layering.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (isActive)
            {
                base.GraphicsDevice.Clear(Color.Black);
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);

                foreach (DisplayDataGameVersion d in menuSpriteDM.displayList)
                {
                    if (d.isDisplayed)
                    {
                        // The source rectangle comes from spriteRDM by texture, clip and frame.
                        spriteBatch.Draw(getTexture(d.textureName), d.position, spriteRDM.getSpriteRectangle(d.textureName, d.baseImageName, d.currentFrame),
                            d.myColor, d.rotation, d.origin, d.scale, SpriteEffects.None, d.depth);

                    }


                }

                drawUISprite();

                playVideo();
                spriteBatch.End();

            }
            base.Draw(gameTime);
        }

    }
}
