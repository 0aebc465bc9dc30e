/*
 * Holds the table of story steps and moves the game from one step to the next. addStoryData fills
 * the table. loadStory looks a step up by id, switches the display managers' main state, starts
 * the step's video, scene or conversation, and reports which music loop to play. videoEnded
 * chooses the next id from the current step, a death outcome or a pending checkpoint load, then
 * calls loadStory again. Conversation pages and the checkpoint menu are drawn into the shared
 * mySpriteText list, and questionSelected (1-based) tracks the highlighted choice as
 * updateConversationChoice and nextConversation move through them. initialize must run first so
 * the data loader, the text list and the font are set before any scene or text is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace StoryData
{
    public class GameStoryCollection
    {
        /// <summary>
        /// Filled only by addStory. loadStory and addLoopToStory search it in order and stop at the
        /// first entry with a matching storyId.
        /// </summary>
        List<StoryData> storyDataList = new List<StoryData>();

        /// <summary>
        /// switchMusic is read by loadStory, and currentStory is set when a checkpoint is saved.
        /// The object is also passed to the conversation and enemy loaders.
        /// </summary>
        public CoreSaveData coreData  = new CoreSaveData();
        /// <summary>
        /// Holds the saved checkpoints. A CheckPoint step adds to it, and the load menu, its text
        /// and the selection lookup all walk saveDataList in the same order: the entry matching
        /// lastSavedId first, then the rest.
        /// </summary>
        public GenericActionGameDisplay.BaseSaveDataElement myBaseSaveData = new GenericActionGameDisplay.BaseSaveDataElement();
        /// <summary>
        /// Starts as an empty StoryData so currentStoryId, loopId and deathVideoId can be read
        /// before any loadStory. StoryData is a class, so loadStory makes this point at the table
        /// entry itself, and edits made through it (loopId in loadStory, nextId in videoEnded)
        /// change that entry for every later load.
        /// </summary>
        private StoryData currentStory = new StoryData();

        /// <summary>
        /// Receives the display collections in initialize and is used by loadNewScene to load the
        /// hero, background, UI and enemies.
        /// </summary>
        private DataLoader dataLoader = new DataLoader();

        /// <summary>
        /// -1 means no load is pending. nextConversation sets it to a save id picked on the
        /// checkpoint menu, and videoEnded loads that id and resets it to -1.
        /// </summary>
        public int pendingLoadLevel = -1;

        /// <summary>
        /// loadData is set once a checkpoint has been chosen. isLoadData is set whenever a video or
        /// scene is started. The two restore flags are out parameters filled by the loader. This
        /// class never clears any of them.
        /// </summary>
        public bool loadData = false;
        public bool isLoadData = false;
        public bool restBGManager = false;
        public bool restEnemyManager = false;

        /// <summary>
        /// Passed to the background and enemy loaders, which add texture names to it.
        /// </summary>
        public List<string> texturesToDelete = new List<string>();

        /// <summary>
        /// Set in initialize. Every text line built here uses it.
        /// </summary>
        private Microsoft.Xna.Framework.Graphics.SpriteFont myFont;

        /// <summary>
        /// initialize replaces this with the caller's list, so text added here is visible to
        /// whoever draws that list. Each screen clears it and rebuilds it.
        /// </summary>
        public List<GenericActionGameDisplay.DisplayText> mySpriteText = new List<GenericActionGameDisplay.DisplayText>();

        /// <summary>
        /// A one-shot flag. loadStory and resetEventOk raise it, and getCurrentStoryId reports the
        /// story id once and then lowers it.
        /// </summary>
        private bool eventOK = false;

        /// <summary>
        /// A 1-based index into the current choice list. Every screen resets it to 1, and
        /// updateConversationChoice moves it.
        /// </summary>
        private int questionSelected = 1;

        /// <summary>
        /// Raised only when story 1003 is loaded.
        /// </summary>
        public bool loadInitialData = false;

        /// <summary>
        /// Raised when a QuitGame step (story 2000) is loaded.
        /// </summary>
        public bool quitGame = false;

        /// <summary>
        /// Defaults to true. In trial mode the checkpoint text changes, saved entries are left out
        /// of the menu, and the next step 1002 is rewritten to 1102 in videoEnded.
        /// </summary>
        public bool isTrialMode = true;

        public enum checkPointStatus
        {
            Starting,
            Waiting,
            Message,
            Complete
        }

        /// <summary>
        /// loadStory resets this to Starting before drawing checkpoint text. getCheckpointText
        /// picks its message from it.
        /// </summary>
        public checkPointStatus checkPointCurrentStatus = checkPointStatus.Starting;

        public bool canSaveData = false;

        /// <summary>
        /// Unlike getCurrentStoryId, this reads the id without consuming eventOK.
        /// </summary>
        public int currentStoryId()
        {
            return currentStory.storyId;
        }

        /// <summary>
        /// Wires the loader to the shared display collections and adopts the caller's text list and
        /// font. The collections are assigned before addVideoData and addMessageStoryEvents run.
        /// </summary>
        public void initialize(GenericActionGameDisplay.Data.DisplayDataMasterCollection masterCollection,
            List<GenericActionGameDisplay.BGStateData> stateData, List<GenericActionGameDisplay.EnemyAISampleA.EnemyWaveAIData> enemyWaveList,
            List<GenericActionGameDisplay.DisplayText> spriteText, Microsoft.Xna.Framework.Graphics.SpriteFont font)
        {
            dataLoader.masterCollection = masterCollection;
            dataLoader.stateData = stateData;
            dataLoader.enemyWaveList = enemyWaveList;
            dataLoader.addVideoData();
            dataLoader.addMessageStoryEvents();

            mySpriteText = spriteText;
            myFont = font;
        }

        public int getCurrentQuestion()
        {
            return questionSelected;
        }

        /// <summary>
        /// Returns the current story id only once after each loadStory or resetEventOk, and -1 on
        /// every call in between.
        /// </summary>
        public int getCurrentStoryId()
        {
            if (eventOK == true)
            {
                eventOK = false;
                return currentStory.storyId;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Plays the current step's death video as a plain video and hides the shield and HP
        /// display. When that video ends, videoEnded is called with isDead true and maps the video
        /// id to a death screen.
        /// </summary>
        public int loadDeath(GenericActionGameDisplay.CurrentDisplayManagers currentDM)
        {
            currentDM.gameMainState = GenericActionGameDisplay.CurrentDisplayManagers.gameMainStateEnum.Video;
            startVideo(currentStory.deathVideoId, currentDM,false,false);

            currentDM.isDisplayShieldHP = false;

            return currentStory.deathVideoId;
        }

        /// <summary>
        /// A deathVideoId of -1 marks a step with no death sequence. For example, story 3 gives
        /// false, and story 1 (death video 356) gives true.
        /// </summary>
        public bool canHeroDie()
        {
            if (currentStory.deathVideoId == -1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public void resetEventOk()
        {
            eventOK = true;
        }

        /// <summary>
        /// Returns the loaded step's textureLoadId. newLoop is a loop name when the music loop
        /// changes and "NA" when it stays the same. If no step has this id, currentStory is left as
        /// it was, so the previous step is set up again.
        /// </summary>
        public int loadStory(int id, GenericActionGameDisplay.CurrentDisplayManagers currentDM, GenericActionGameDisplay.Data.VariablesPerm myVariablesPerm,
            out string newLoop)
        {
            newLoop = "Blank";
            // Raised here so the next getCurrentStoryId call reports this load.
            eventOK = true;
            
            // The loop id is captured before currentStory is replaced, so the old and new loops
            // can be compared.
            int currentLoopId =  currentStory.loopId;

            foreach (StoryData data in storyDataList)
            {
                if (id == data.storyId)
                {
                    currentStory = data;
                    break;
                }
            }

            // This changes the stored step, not a copy. For example, story 110 (loop 5) becomes
            // loop 7 ("RedTape_Loop") and keeps loop 7 on later loads even if switchMusic is
            // cleared.
            if (coreData.switchMusic == true)
            {
                if (currentStory.loopId == 5)
                {
                    currentStory.loopId = 7;

                }
            }

            // For example, going from story 100 (loop 2) to 101 (loop 2) gives "NA", and going on
            // to 102 (loop 3) gives "BattleLoop1_Loop".
            if (currentStory.loopId != currentLoopId)
            {
                newLoop = getLoopById(currentStory.loopId);
            }
            else
            {
                newLoop ="NA";
            }

            // The shield display is on by default. The Video and CheckPoint branches turn it back
            // off.
            currentDM.isDisplayShieldHP = true;

            // Entering story 141 records a permanent variable and queues a story event before the
            // step's video starts.
            if (currentStory.storyId == 141)
            {
                myVariablesPerm.addVariable("PowerON");
                currentDM.backgroundDM.masterCollection.addStoryEventSimple(110, 5);
            }

            if (currentStory != null)
            {
                // Video steps play refId. startVideo sets the Video state as well.
                if (currentStory.storyType == StoryData.storyDataTypeEnum.Video)
                {
                    currentDM.gameMainState = GenericActionGameDisplay.CurrentDisplayManagers.gameMainStateEnum.Video;
                    
                    startVideo(currentStory.refId,currentDM,false,false );

                    currentDM.isDisplayShieldHP = false;

                }
                else if (currentStory.storyType == StoryData.storyDataTypeEnum.Action)
                {
                    // The cover list is cleared before loadNewScene fills it again. The hero's
                    // position and scale come from the step after the scene is loaded, and
                    // movement constraints are added last.
                    currentDM.gameMainState = GenericActionGameDisplay.CurrentDisplayManagers.gameMainStateEnum.Action;
                    
                    currentDM.coverDataList.Clear();

                    loadNewScene(currentStory.refId, currentDM, currentDM.coverDataList,myVariablesPerm,true);

                    currentDM.heroDM.basePosition = currentStory.heroBasePosition;
                    
                    currentDM.heroDM.setHeroScale(currentStory.heroScale);

                    currentDM.addHeroMovementConstrainsts();
                }
                else if (currentStory.storyType == StoryData.storyDataTypeEnum.Explore)
                {
                    // Explore steps follow the same order as Action steps, but pass isAction
                    // false, so the enemy lists are emptied instead of loaded.
                    currentDM.gameMainState = GenericActionGameDisplay.CurrentDisplayManagers.gameMainStateEnum.Explore;
                    currentDM.coverDataList.Clear();
                    loadNewScene(currentStory.refId, currentDM, currentDM.coverDataList, myVariablesPerm, false);

                    currentDM.heroDM.basePosition = currentStory.heroBasePosition;
                    currentDM.heroDM.setHeroScale(currentStory.heroScale);

                    currentDM.addHeroMovementConstrainsts();
                }
                else if (currentStory.storyType == StoryData.storyDataTypeEnum.Conversation)
                {
                    // Loads conversation refId and selects its first entry. Passing -1 as the
                    // previous video makes loadSpecificConversation start the entry's video unless
                    // its displayStateId is also -1.
                    currentDM.gameMainState = GenericActionGameDisplay.CurrentDisplayManagers.gameMainStateEnum.Conversation;
                    currentDM.coverDataList.Clear();

                    currentDM.backgroundDM.masterCollection.loadConversationData(currentStory.refId, myVariablesPerm, coreData);
                    currentDM.backgroundDM.masterCollection.getCurrentConversation(1);

                    loadSpecificConversation(currentDM,-1);
                    
                }
                else if (currentStory.storyType == StoryData.storyDataTypeEnum.CheckPoint)
                {
                    // startVideo sets the Video state, and the next line overrides it with
                    // VideoCheckPoint.
                    startVideo(currentStory.refId, currentDM,false,false);
                    currentDM.gameMainState = GenericActionGameDisplay.CurrentDisplayManagers.gameMainStateEnum.VideoCheckPoint;
                    currentDM.isDisplayShieldHP = false;

                    // Story 1003 requests the initial data load. Any step whose refId is 369
                    // (steps 200–204) is treated as a save point instead.
                    if (currentStory.storyId== 1003)
                    {
                        loadInitialData = true;
                    }
                    else if (currentStory.refId == 369)
                    {
                        // CheckPointSave makes videoEnded continue with nextId when this video
                        // ends.
                        currentDM.gameMainState = GenericActionGameDisplay.CurrentDisplayManagers.gameMainStateEnum.CheckPointSave;
                        checkPointCurrentStatus = checkPointStatus.Starting;
                        drawCheckPointText();

                        // The saved resume point is the step's nextId. Story 203 saves story 8
                        // instead of its nextId 1: story 8 replays the elevator video and then
                        // leads to story 1 without passing checkpoint 203 again.
                        coreData.currentStory = currentStory.nextId;
                        if (currentStory.storyId == 203)
                            coreData.currentStory = 8;
                        // The save record is keyed by the checkpoint step's own id.
                        myBaseSaveData.addSaveData(currentStory.storyId);
                    }

                    
                }
                else if (currentStory.storyType == StoryData.storyDataTypeEnum.QuitGame)
                {
                    quitGame = true;
                }

            }

            return currentStory.textureLoadId;
        }

        /// <summary>
        /// Replaces all current text with one checkpoint message at (250, 400), chosen by
        /// getCheckpointText from the current step id and status.
        /// </summary>
        public void drawCheckPointText()
        {
            mySpriteText.Clear();

            GenericActionGameDisplay.DisplayText sprText = new GenericActionGameDisplay.DisplayText();            
            string text = getCheckpointText(currentStory.storyId);

            int posY = 400;

            sprText.addTextRaw(text, Microsoft.Xna.Framework.Color.White, new Microsoft.Xna.Framework.Vector2(250, posY), false, myFont, 800);

            mySpriteText.Add(sprText);
        }

        /// <summary>
        /// The trial message wins regardless of status. With status Starting, only steps 200 and
        /// 201 have their own message, and every other id falls through to the final "Save
        /// Complete" text. With status Complete, every id gets that same text.
        /// </summary>
        private string getCheckpointText(int id)
        {
            if (isTrialMode == true)
                return "Saving Data.  If you purchase this game, you can then start the game from a saved checkpoint.";

            if (checkPointCurrentStatus == checkPointStatus.Starting)
            {
                switch (id)
                {
                    case 200:
                        return "You have reached your first checkpoint.  Saving data now";
                    case 201:
                        return "Saving checkpoint...";
                    default :
                        break;
                }
            
            }
            else if (checkPointCurrentStatus == checkPointStatus.Complete)
            { 
              switch (id)
                {
                    case 200:
                        return "Save Complete.  You can access this save from the main menu.  Press (A) to continue.";
                    case 201:
                        return "Save Complete.  You can access this save from the main menu.  Press (A) to continue.";
                    default :
                        break;
                }
            }

            return
                "Save Complete.  You can access this save from the main menu.  Press (A) to continue.";
        }

        /// <summary>
        /// Redraws the current conversation entry in one of three layouts: the checkpoint menu, a
        /// dialogue with choices, or a plain text page. questionSelected is reset to 1 in every
        /// case.
        /// </summary>
        public void loadSpecificConversation(GenericActionGameDisplay.CurrentDisplayManagers currentDM, int previousVideoId)
        {
            mySpriteText.Clear();

            // The video is started only when it differs from the previous entry's, so consecutive
            // pages that share a background video do not restart it. isConversation true puts the
            // game in the Conversation state.
            if (currentDM.backgroundDM.masterCollection.currentConversationData.displayStateId != previousVideoId)
            {
                startVideo(currentDM.backgroundDM.masterCollection.currentConversationData.displayStateId,
                    currentDM, false, true);
            }

            GenericActionGameDisplay.DisplayText sprText = new GenericActionGameDisplay.DisplayText();

            string conversationText = currentDM.backgroundDM.masterCollection.currentConversationData.headerText + " " +
                    currentDM.backgroundDM.masterCollection.currentConversationData.bodyText;

            int posY = 500;

            // On the checkpoint menu, a heading and the save list are drawn when saves exist.
            // Otherwise a notice is drawn and the conversation's own questions are listed below
            // it.
            if (currentDM.backgroundDM.masterCollection.currentConversationData.sceneRefName == "MainMenu:CheckPointScreen")
            {
                if (myBaseSaveData.saveDataList.Count > 0)
                {
                    posY = 170;
                    sprText.addTextRaw("Select Checkpoint to load:", Microsoft.Xna.Framework.Color.White, new Microsoft.Xna.Framework.Vector2(250, posY),
                        false, myFont, 800);
                    mySpriteText.Add(sprText);

                    questionSelected = 1;

                    drawLoadCheckPointText(currentDM);
                }
                else
                {
                    posY = 170;
                    sprText.addTextRaw("You have no saved data at this time.", Microsoft.Xna.Framework.Color.White, new Microsoft.Xna.Framework.Vector2(250, posY),
                        false, myFont, 800);
                    mySpriteText.Add(sprText);

                    questionSelected = 1;

                    drawQuestionText(currentDM);
                }
            }
            else
            {
                // BasicDialogue draws the header and body at y 470 and the choice list at y 500.
                if (currentDM.backgroundDM.masterCollection.currentConversationData.sceneType == "BasicDialogue")
                {
                    posY = 470;

                    sprText.addTextRaw(conversationText, Microsoft.Xna.Framework.Color.White, new Microsoft.Xna.Framework.Vector2(250, posY),
                    false, myFont, 800);
                    mySpriteText.Add(sprText);

                    questionSelected = 1;

                    drawQuestionText(currentDM);
                }
                else
                {
                    // Any other scene type is drawn with addTextRaw's fourth argument true and
                    // isFinishedDrawing reset, with no choice list. questionSelected stays 1, so
                    // nextConversation follows branch 1.
                    sprText.isFinishedDrawing = false;

                    sprText.addTextRaw(conversationText, Microsoft.Xna.Framework.Color.White, new Microsoft.Xna.Framework.Vector2(250, posY),
                        true, myFont, 800);
                    mySpriteText.Add(sprText);

                    questionSelected = 1;
                }
            }
        }

        /// <summary>
        /// Builds load-menu rows. The save matching lastSavedId comes first with order 1, and the
        /// rest follow with orders 2, 3 and so on. For example, saves 2, 4 and 5 with lastSavedId 4
        /// give rows 4, 2 and 5. In trial mode both loops skip every save and the list comes back
        /// empty.
        /// </summary>
        public List<GenericActionGameDisplay.DrawableGameComponentMenuSystem.listDisplay> addLoadFilesForMenu()
        {
            List<GenericActionGameDisplay.DrawableGameComponentMenuSystem.listDisplay> myList =
                new List<GenericActionGameDisplay.DrawableGameComponentMenuSystem.listDisplay>();

            GenericActionGameDisplay.DrawableGameComponentMenuSystem.listDisplay sDisplay = new GenericActionGameDisplay.DrawableGameComponentMenuSystem.listDisplay();

            string text = "";

            foreach (GenericActionGameDisplay.BaseSaveDataElement.saveDataShell data in myBaseSaveData.saveDataList)
            {
                
                if (myBaseSaveData.lastSavedId == data.id && isTrialMode==false)
                {
                    if (data.id == 1) text = "Training Room - Niles Dead";
                    else if (data.id == 2) text = "Old Power Plant Start";
                    else if (data.id == 3) text = "Meeting Scheduled";
                    else if (data.id == 4) text = "Journey to CEO";
                    else if (data.id == 5) text = "Power the Plant";

                    sDisplay.var1 = "1";
                    sDisplay.var2 = text;
                    // The save time is stored as a timestamp and shown in local time.
                    sDisplay.var3 = data.saveDateTime.ToLocalTime().ToString();
                    sDisplay.order = 1;
                    sDisplay.refId = data.id;
                    myList.Add(sDisplay);
                }
            }

            int loopCount = 1;

            foreach (GenericActionGameDisplay.BaseSaveDataElement.saveDataShell data in myBaseSaveData.saveDataList)
            {
                if (myBaseSaveData.lastSavedId != data.id && isTrialMode==false)
                {
                    if (data.id == 1) text = "Training Room - Niles Dead";
                    else if (data.id == 2) text = "Old Power Plant Start";
                    else if (data.id == 3) text = "Meeting Scheduled";
                    else if (data.id == 4) text = "Journey to CEO";
                    else if (data.id == 5) text = "Power the Plant";

                    loopCount++;

                    // Each row in this loop gets its own listDisplay object.
                    sDisplay=new GenericActionGameDisplay.DrawableGameComponentMenuSystem.listDisplay();

                    sDisplay.var1= loopCount.ToString();                     
                    sDisplay.var2=text;
                    sDisplay.var3 = data.saveDateTime.ToLocalTime().ToString();
                    sDisplay.order = loopCount;
                    sDisplay.refId = data.id;
                    myList.Add(sDisplay);
                }
            }



            return myList;
        }

        /// <summary>
        /// Draws the save list as two overlaid texts at (270, 220). textLeft (light yellow) holds
        /// every unselected row indented by five spaces, with a single space where the selected row
        /// is. textRight (yellow) holds only the selected row. Both strings get the same line
        /// breaks, so the rows line up. The row order matches getSelectedCheckPointID.
        /// </summary>
        private void drawLoadCheckPointText(GenericActionGameDisplay.CurrentDisplayManagers currentDM)
        {
            GenericActionGameDisplay.DisplayText drText = new GenericActionGameDisplay.DisplayText();

            int loopCount = 0;

            string textLeft = "";
            string textRight = "";

            string text="";

            int posY = 220;

            foreach (GenericActionGameDisplay.BaseSaveDataElement.saveDataShell data in myBaseSaveData.saveDataList)
            {
                if (myBaseSaveData.lastSavedId == data.id && isTrialMode==false)
                {
                    if (data.id == 1) text = "Training Room - Niles Dead - ";
                    else if (data.id == 2) text = "Old Power Plant Start - ";
                    else if (data.id == 3) text = "Meeting Scheduled - ";
                    else if (data.id == 4) text = "Journey to CEO - ";
                    else if (data.id == 5) text = "Power the Plant - ";

                    // text is rebuilt from its label for each save, so dates from earlier rows do
                    // not accumulate.
                    text += data.saveDateTime.ToLocalTime();



                    loopCount++;

                    // A line break goes before every row except the first, so both strings keep
                    // the same number of lines.
                    if (textLeft.Length>0)
                    { 
                        textLeft+=System.Environment.NewLine;
                        textRight += System.Environment.NewLine;
                    }

                    if (loopCount == questionSelected)
                    {
                        textLeft += " ";
                        textRight += text;
                    }
                    else
                    {
                        textLeft += "     " + text;
                        textRight += " ";
                    }

                  
                    
                }
            }

            foreach (GenericActionGameDisplay.BaseSaveDataElement.saveDataShell data in myBaseSaveData.saveDataList)
            {
                if (myBaseSaveData.lastSavedId != data.id && isTrialMode==false)
                {
                    if (data.id == 1) text = "Training Room - Niles Dead - ";
                    else if (data.id == 2) text = "Old Power Plant Start - ";
                    else if (data.id == 3) text = "Meeting Scheduled - ";
                    else if (data.id == 4) text = "Journey to CEO - ";
                    else if (data.id == 5) text = "Power the Plant - ";

                    text += data.saveDateTime.ToLocalTime().ToString();

                    loopCount++;

                    if (textLeft.Length > 0)
                    {
                        textLeft += System.Environment.NewLine;
                        textRight += System.Environment.NewLine;
                    }

                    if (loopCount == questionSelected)
                    {
                        textLeft += " ";
                        textRight += text;
                    }
                    else
                    {
                        textLeft += "     " + text;
                        textRight += " ";
                    }
                }
            }

            // "Return to Main Menu" is always the row after the last save, at index count + 1. For
            // example, with two saves, questionSelected 3 highlights it and
            // getSelectedCheckPointID returns -1. In trial mode no save rows are written, so this
            // row follows a blank line.
            loopCount++;

            textLeft += System.Environment.NewLine;
            textRight += System.Environment.NewLine;

            if (loopCount == questionSelected)
            {
                textLeft += " ";
                textRight += "Return to Main Menu";
            }
            else
            {
                textLeft += "     Return to Main Menu";
                textRight += " ";
            }

            drText = new GenericActionGameDisplay.DisplayText();
            drText.isQuestion = true;

            drText.addTextRaw(textLeft, Microsoft.Xna.Framework.Color.LightYellow, new Microsoft.Xna.Framework.Vector2(270, posY),
                    false, myFont, 800);

            mySpriteText.Add(drText);

            drText = new GenericActionGameDisplay.DisplayText();
            drText.isQuestion = true;

            drText.addTextRaw(textRight, Microsoft.Xna.Framework.Color.Yellow, new Microsoft.Xna.Framework.Vector2(270, posY),
                    false, myFont, 800);

            mySpriteText.Add(drText);
            
        }

        /// <summary>
        /// Draws the current conversation's questions at (270, 500) using the same two-layer scheme
        /// as drawLoadCheckPointText. The yellow layer shows the question at position
        /// questionSelected.
        /// </summary>
        private void drawQuestionText(GenericActionGameDisplay.CurrentDisplayManagers currentDM)
        {
            GenericActionGameDisplay.DisplayText drText = new GenericActionGameDisplay.DisplayText();

            int loopCount = 0;

            string textLeft = "";
            string textRight = "";

            foreach (GenericActionGameDisplay.Data.StoryData.QuestionData storyQuestion in currentDM.backgroundDM.masterCollection.currentConversationData.questions)
            {
                loopCount++;


                if (textLeft.Length > 0)
                {
                    textLeft += System.Environment.NewLine;
                    textRight += System.Environment.NewLine;
                }

                if (loopCount == questionSelected)
                {
                    textLeft += " ";
                    textRight += storyQuestion.questionText;
                }
                else
                {
                    textLeft += "     " + storyQuestion.questionText;
                    textRight += " ";
                }
            }

            int posY=500;

            drText = new GenericActionGameDisplay.DisplayText();
            drText.isQuestion = true;

            drText.addTextRaw(textLeft, Microsoft.Xna.Framework.Color.LightYellow, new Microsoft.Xna.Framework.Vector2(270, posY),
                    false, myFont, 800);

            mySpriteText.Add(drText);

            drText = new GenericActionGameDisplay.DisplayText();
            drText.isQuestion = true;

            drText.addTextRaw(textRight, Microsoft.Xna.Framework.Color.Yellow, new Microsoft.Xna.Framework.Vector2(270, posY),
                    false, myFont, 800);

            mySpriteText.Add(drText);
        }

        /// <summary>
        /// Clamps questionSelected and redraws after the selection moves. Other scene types, and
        /// the checkpoint menu when it has no saves, are neither clamped nor redrawn.
        /// </summary>
        public void updateQuestionData(GenericActionGameDisplay.CurrentDisplayManagers currentDM)
        {
            GenericActionGameDisplay.DisplayText sprText=new GenericActionGameDisplay.DisplayText();
            int posY;
            int totQ;

            if (currentDM.backgroundDM.masterCollection.currentConversationData.sceneRefName == "MainMenu:CheckPointScreen")
            {
                if (myBaseSaveData.saveDataList.Count > 0)
                {
                    mySpriteText.Clear();

                    
                    posY = 170;

                    sprText.addTextRaw("Select Checkpoint to load:", Microsoft.Xna.Framework.Color.White, new Microsoft.Xna.Framework.Vector2(250, posY),
                        false, myFont, 800);
                    mySpriteText.Add(sprText);

                    
                    // The extra entry is the "Return to Main Menu" row. For example, with 3 saves
                    // totQ is 4, so moving down from 4 to 5 is clamped back to 4.
                    totQ = myBaseSaveData.saveDataList.Count()+1;

                    if (questionSelected < 1)
                        questionSelected = 1;
                    else if (questionSelected > totQ)
                        questionSelected = totQ;

                    drawLoadCheckPointText(currentDM);
                }
            
            }
            else if (currentDM.backgroundDM.masterCollection.currentConversationData.sceneType == "BasicDialogue")
            {
                mySpriteText.Clear();

                sprText = new GenericActionGameDisplay.DisplayText();

                string conversationText = currentDM.backgroundDM.masterCollection.currentConversationData.headerText + " " +
                        currentDM.backgroundDM.masterCollection.currentConversationData.bodyText;

                posY = 470;

                sprText.addTextRaw(conversationText, Microsoft.Xna.Framework.Color.White, new Microsoft.Xna.Framework.Vector2(250, posY),
                false, myFont, 800);
                mySpriteText.Add(sprText);

                // If the dialogue has no questions, totQ is 0 and a selection of 1 is clamped down
                // to 0.
                totQ = currentDM.backgroundDM.masterCollection.currentConversationData.questions.Count();

                if (questionSelected < 1 )
                    questionSelected = 1;
                else if (questionSelected > totQ)
                    questionSelected = totQ;

                drawQuestionText(currentDM);
            }
        }


        /// <summary>
        /// S moves the highlight down the list and N moves it up. Any other direction leaves the
        /// selection unchanged, but the screen is still redrawn and clamped.
        /// </summary>
        public void updateConversationChoice(GenericActionGameDisplay.GamePadControl.direction direction, 
            GenericActionGameDisplay.CurrentDisplayManagers currentDM)
        {
            if (direction == GenericActionGameDisplay.GamePadControl.direction.S)
                questionSelected++;
            else if (direction == GenericActionGameDisplay.GamePadControl.direction.N)
                questionSelected--;

            updateQuestionData(currentDM);
        }

        /// <summary>
        /// Confirms the highlighted choice. On the checkpoint menu it either starts a pending
        /// checkpoint load or, for the Return row, advances along branch 1. In any other
        /// conversation it advances along branch questionSelected and sets newLoop from the new
        /// entry's "Music:" scene name.
        /// </summary>
        public void nextConversation(GenericActionGameDisplay.CurrentDisplayManagers currentDM, out string newLoop)
        {
            int previousVideoId;

            if (currentDM.backgroundDM.masterCollection.currentConversationData.sceneRefName == "MainMenu:CheckPointScreen")
            {
                newLoop = "NA";

                // getSelectedCheckPointID returns -1 for the Return row or any index past the
                // saves.
                pendingLoadLevel = getSelectedCheckPointID();

                if (pendingLoadLevel == -1)
                {
                    // The current video id is captured before advancing so the next entry does not
                    // restart the same video.
                    previousVideoId = currentDM.backgroundDM.masterCollection.currentConversationData.displayStateId;
                    currentDM.backgroundDM.masterCollection.getNextConversation(1);
                    loadSpecificConversation(currentDM, previousVideoId);
                }
                else
                {
                    mySpriteText.Clear();

                    GenericActionGameDisplay.DisplayText sprText = new GenericActionGameDisplay.DisplayText();

                    string conversationText = "Loading Checkpoint";

                    int posY = 470;

                    sprText.addTextRaw(conversationText, Microsoft.Xna.Framework.Color.White, new Microsoft.Xna.Framework.Vector2(250, posY),
                        false, myFont, 800);
                    mySpriteText.Add(sprText);

                    // No step is loaded here. videoEnded later sees pendingLoadLevel and loads it.
                    loadData = true;
                    currentDM.gameMainState =GenericActionGameDisplay.CurrentDisplayManagers.gameMainStateEnum.LoadGame;
                }
            }
            else
            {


               
                previousVideoId = currentDM.backgroundDM.masterCollection.currentConversationData.displayStateId;
                currentDM.backgroundDM.masterCollection.getNextConversation(questionSelected);
                loadSpecificConversation(currentDM, previousVideoId);

                // For example, "Music:Red Tape" maps to loop 7 ("RedTape_Loop"). Other scene names
                // give "NA", meaning no change.
                switch (currentDM.backgroundDM.masterCollection.currentConversationData.sceneRefName)
                {
                    case "Music:Vengeance":
                        newLoop = getLoopById(3);
                        break;
                    case "Music:Red Tape":
                        newLoop = getLoopById(7);
                        break;
                    case "Music:Training Room":
                        newLoop = getLoopById(2);
                        break;
                    default:
                        newLoop = "NA";
                        break;
                }
            }
        }

        /// <summary>
        /// Maps questionSelected to a save id using the same order as the menu text: the last-saved
        /// entry first, then the rest. counter carries over between the two loops, so numbering
        /// continues. For example, saves 2, 4 and 5 with lastSavedId 4 and selection 2 give 2.
        /// </summary>
        private int getSelectedCheckPointID()
        {
            int counter = 0;

            foreach (GenericActionGameDisplay.BaseSaveDataElement.saveDataShell data in myBaseSaveData.saveDataList)
            {
                if (myBaseSaveData.lastSavedId == data.id)
                {
                    counter++;
                    if (counter == questionSelected)
                    {
                        return data.id;
                    }
                }
            }

            foreach (GenericActionGameDisplay.BaseSaveDataElement.saveDataShell data in myBaseSaveData.saveDataList)
            {
                if (myBaseSaveData.lastSavedId != data.id)
                {
                    counter++;
                    if (counter == questionSelected)
                    {
                        return data.id;                    
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Resets the search window's video, queues videoId, and enters the PowerUI state.
        /// </summary>
        public void startPowerFixSession(int videoId,GenericActionGameDisplay.CurrentDisplayManagers currentDM)
        {
            currentDM.displayExploreSearchWindow.videoReset();

            currentDM.addVideo(videoId);

            currentDM.gameMainState = GenericActionGameDisplay.CurrentDisplayManagers.gameMainStateEnum.PowerUI;
        }

        /// <summary>
        /// Queues the video and picks the state: ExploreVideo takes precedence over Conversation,
        /// and Video is the fallback. isLoadData is raised for the outer loop.
        /// </summary>
        public void startVideo(int videoId, GenericActionGameDisplay.CurrentDisplayManagers currentDM,
            bool isExplorerClip, bool isConversation)
        {
            isLoadData = true;
            currentDM.addVideo(videoId);

            if (isExplorerClip == true)
            {
                currentDM.gameMainState = GenericActionGameDisplay.CurrentDisplayManagers.gameMainStateEnum.ExploreVideo;
            }
            else if (isConversation == true)
            {
                currentDM.gameMainState = GenericActionGameDisplay.CurrentDisplayManagers.gameMainStateEnum.Conversation;
            }
            else
            {
                currentDM.gameMainState = GenericActionGameDisplay.CurrentDisplayManagers.gameMainStateEnum.Video;
            }

        }

        /// <summary>
        /// Loads the scene in a fixed order: clear the scene variables, reset clips and hero data,
        /// add examine data, load the background (which fills the cover list and texturesToDelete
        /// and sets restBGManager), then UI data, then enemies, and the background video last.
        /// Non-action scenes empty the four enemy lists.
        /// </summary>
        private void loadNewScene(int refId, GenericActionGameDisplay.CurrentDisplayManagers currentDM,
            List<GenericActionGameDisplay.CurrentDisplayManagers.coverData> coverDataList,
            GenericActionGameDisplay.Data.VariablesPerm myVariablesPerm, bool isAction)
        {
            isLoadData = true;
            currentDM.variables.Clear();

            dataLoader.resetClips();
            dataLoader.loadHeroDataNormal();

            currentDM.backgroundDM.masterCollection.addExamineData(refId, myVariablesPerm, currentDM.needsHP());
            dataLoader.backGroundLoader(refId, out restBGManager, texturesToDelete, coverDataList, myVariablesPerm);

            currentDM.backgroundDM.phoneVideoRefId = getPhoneRef(refId);


            dataLoader.addUIData();

            if (isAction == true)
            {
                dataLoader.enemeyLoader(refId, out restEnemyManager, texturesToDelete, currentDM, coreData);
            }
            else
            {
                currentDM.enemyDM.enemyDMSoldiersBlue.Clear();
                currentDM.enemyDM.enemyDMBlueCorridorA.Clear();

                currentDM.enemyDM.enemyDMLowerLevel.Clear();
                currentDM.enemyDM.enemyDMTrainingRobot.Clear();
            }

            currentDM.addBGVideo();
        }

        /// <summary>
        /// Returns 100 for every refId.
        /// </summary>
        public int getPhoneRef(int refId)
        {
            return 100;
        }

        /// <summary>
        /// Decides what follows a finished video, checking in this order: explore clip, checkpoint
        /// save, death, normal next step, pending checkpoint load. It returns the loaded step's
        /// texture id, or 0 when nothing is loaded. In that case playNewLoop stays "" rather than
        /// "NA".
        /// </summary>
        public int videoEnded(GenericActionGameDisplay.CurrentDisplayManagers currentDM,
            GenericActionGameDisplay.Data.VariablesPerm myVariablesPerm, out string playNewLoop, bool isDead)
        {
            playNewLoop = "";
            int refId = 0;

            if (currentDM.gameMainState == GenericActionGameDisplay.CurrentDisplayManagers.gameMainStateEnum.ExploreVideo)
            {
                // Ending an explore clip applies its pending variables and returns to exploring
                // without loading a step.
                currentDM.addPendingVariablesVideo();
                currentDM.gameMainState = GenericActionGameDisplay.CurrentDisplayManagers.gameMainStateEnum.Explore;

            }
            else if (currentDM.gameMainState == GenericActionGameDisplay.CurrentDisplayManagers.gameMainStateEnum.CheckPointSave)
            {
                refId = loadStory(
                        currentStory.nextId,
                        currentDM, myVariablesPerm, out playNewLoop);
            }
            else if (isDead == true)
            {
                // The hero is revived before the death screen loads. Death video 114 leads to
                // story 1001, 356 to 1005 and 370 to 1006. Any other death id revives the hero and
                // loads nothing.
                currentDM.reviveHeroFromDeath();

                if (currentStory.deathVideoId == 114)
                {
                    refId = loadStory(1001,
                        currentDM, myVariablesPerm, out playNewLoop);
                }
                else if (currentStory.deathVideoId == 356)
                {
                    refId = loadStory(1005,
                        currentDM, myVariablesPerm, out playNewLoop);
                }
                else if (currentStory.deathVideoId == 370)
                {
                    refId = loadStory(1006,
                        currentDM, myVariablesPerm, out playNewLoop);
                }
            }
            else if (pendingLoadLevel == -1)
            {
                // Steps 1002 (full menu) and 1102 (trial menu) are swapped to match trial mode.
                // The stored step's nextId is rewritten, so it switches back if the mode changes.
                // For example, story 1004 in trial mode goes to 1102.
                if (currentStory.nextId ==1002 && isTrialMode==true)
                {
                    currentStory.nextId= 1102;
                }
                else if (currentStory.nextId == 1102 && isTrialMode == false)
                {
                    currentStory.nextId = 1002;
                }

                refId = loadStory(
                        currentStory.nextId,
                        currentDM,myVariablesPerm,out playNewLoop);
            }
            else
            {
                // Loads the save id picked on the checkpoint menu, then clears it so the next
                // video end resumes normal flow.
                refId = loadStory(
                        pendingLoadLevel,
                        currentDM, myVariablesPerm, out playNewLoop);
                pendingLoadLevel = -1;
            }

            return refId;
        }

        /// <summary>
        /// Adds one step to the table. heroSize selects a preset: 1 gives scale 0.65 at (640, 446),
        /// 2 gives 1 at (608, 294), 3 gives 0.3 at (640, 500), and 0 gives 0 at (0, 0). Other
        /// values, such as -1, leave the scale and position as StoryData sets them. The loop id is
        /// set separately by addLoopToStory.
        /// </summary>
        private void addStory(int id, StoryData.storyDataTypeEnum type, int rId,
            int next, int heroSize, string title, int textureLoadId, int deathVideoId)
        {
            StoryData storyData = new StoryData();

            storyData.storyId = id;
            storyData.storyType = type;
            storyData.refId = rId;
            storyData.nextId = next;
            storyData.storyTitle = title;
            storyData.textureLoadId=textureLoadId;
            storyData.deathVideoId = deathVideoId;

            if (heroSize == 1)
            {
                storyData.heroScale = 0.65f;
                storyData.heroBasePosition = new Microsoft.Xna.Framework.Vector2(640, 446);
            }
            else if (heroSize == 2)
            {
                storyData.heroScale = 1f;
                storyData.heroBasePosition = new Microsoft.Xna.Framework.Vector2(608, 294);
            }
            else if (heroSize ==3 )
            {
                storyData.heroScale = 0.3f;
                storyData.heroBasePosition = new Microsoft.Xna.Framework.Vector2(640, 500);
            }
            else if (heroSize == 0)
            {
                storyData.heroScale = 0f;
                storyData.heroBasePosition = new Microsoft.Xna.Framework.Vector2(0,0);
            }

            storyDataList.Add(storyData );

        }

        /// <summary>
        /// Sets the loop only on the first step with this id. It has no effect unless addStory for
        /// that id has already run.
        /// </summary>
        private void addLoopToStory(int id,int loopId)
        {
            foreach (StoryData data in storyDataList)
            {
                if (data.storyId == id)
                {
                    data.loopId = loopId;
                    break;
                }
            }
        }

        /// <summary>
        /// Maps loop ids 1–7 to music loop names, and any other id to "Blank". Steps never passed
        /// to addLoopToStory keep StoryData's own loopId.
        /// </summary>
        private string getLoopById(int id)
        {           

            switch (id)
            {
                case 1:
                    return "Greywater_Loop";
                case 2:
                    return "Training_Room_Loop"; 
                case 3:
                    return "BattleLoop1_Loop";
                case 4:
                    return "NilesDeath";
                case 5:
                    return "PowerPlantLoop";
                case 6:
                    return "OldPlantEnd";
                case 7:
                    return "RedTape_Loop";
                default:
                    return "Blank";

            }

            
        }

        /// <summary>
        /// Arguments are: story id, type, refId (the video, scene or conversation to load), nextId,
        /// hero size preset, title, texture load id, and death video id (-1 for none). Conversation
        /// steps use nextId -1 because they advance through nextConversation. Lookups go by id, so
        /// the order of these calls matters only for addLoopToStory following its addStory.
        /// </summary>
        public void addStoryData()
        {
            addStory(1, StoryData.storyDataTypeEnum.Action, 1,1, 1, "Everything is Wrong",6,356);
            addLoopToStory(1, 3);



            addStory(2, StoryData.storyDataTypeEnum.Action, 2, 5, 2, "Corridor-2", 5, 356);
            addLoopToStory(2, 3);

            addStory(3, StoryData.storyDataTypeEnum.Explore, 3, 3, 0, "Storage Room Plus Healing Tube",6,-1);
            addLoopToStory(3, 1);

            addStory(4, StoryData.storyDataTypeEnum.Action, 4, 4, 2, "Dark Corridor-4",8,-1);
            addLoopToStory(4, 3);

            addStory(5, StoryData.storyDataTypeEnum.Action, 5, 5, 1, "Large Room Again",6,356);
            addLoopToStory(5, 3);

            addStory(6, StoryData.storyDataTypeEnum.Action, 6, 6, 2, "Heavy Security",2,356);
            addLoopToStory(6, 3);

            addStory(7, StoryData.storyDataTypeEnum.Video, 14, 203, 1, "Elevator Ride Finsih",6,356);
            addLoopToStory(7, 3);

            // Plays the same video as story 7 but continues to story 1 instead of checkpoint 203.
            // This is the step saved by checkpoint 203.
            addStory(8, StoryData.storyDataTypeEnum.Video, 14, 1, 1, "Restart - Elevator Ride Finsih", 6, 356);
            addLoopToStory(8, 3);


            addStory(9, StoryData.storyDataTypeEnum.Action, 9, 9, 1, "Power Cell", 0, -1); 

            addStory(10, StoryData.storyDataTypeEnum.Conversation, 1, -1, 1, "Calypso Welcome", 1,-1);
            addLoopToStory(10, 1);

            addStory(11, StoryData.storyDataTypeEnum.Video, 108, 100, 1, "Getting Ready For Training",1,-1);


            addStory(13, StoryData.storyDataTypeEnum.Conversation, 2, -1, 1,"Soldiers Halt",1,-1);
            addLoopToStory(13, 3);

            addStory(14, StoryData.storyDataTypeEnum.Video, 110, 15, 1, "Niles Shot",1,-1);
                                    
            addStory(15, StoryData.storyDataTypeEnum.Conversation, 3, -1, 1, "Niles Dies",1,-1);
            addLoopToStory(15, 4);

            
            // The opening video, which leads to conversation 10.
            addStory(0, StoryData.storyDataTypeEnum.Video, 111, 10, 1, "Opening Animation",1,-1);
            
            addStory(16, StoryData.storyDataTypeEnum.Action, 16, 16, 2, "Outside CEO Office",9,356);
            addLoopToStory(16, 3);

            addStory(17, StoryData.storyDataTypeEnum.Conversation,14, -1, 2, "Talking to the Boss",4,-1);
            addLoopToStory(17, 1);

            addStory(100, StoryData.storyDataTypeEnum.Action, 100, 101, 2, "Training Room A",1,-1);
            addLoopToStory(100, 2);

            addStory(101, StoryData.storyDataTypeEnum.Action, 101, 102, 2, "Training Room B",1,-1);
            addLoopToStory(101, 2);            

            addStory(102, StoryData.storyDataTypeEnum.Explore, 102, 103, 2, "Training Room C",1,-1);
            addLoopToStory(102, 3);


            // Lower-level steps 103 to 106 share death video 114, so a death there ends on
            // conversation step 1001.
            addStory(103, StoryData.storyDataTypeEnum.Action, 103, 104, 2, "Lower Level A",3,114);
            addLoopToStory(103, 3);

            addStory(104, StoryData.storyDataTypeEnum.Action, 104, 105, 2, "Lower Level B",3,114);
            addLoopToStory(104, 3);

            addStory(105, StoryData.storyDataTypeEnum.Action, 105, 106, 2, "Lower Level C",3,114);
            addLoopToStory(105, 3);


            addStory(106, StoryData.storyDataTypeEnum.Video, 112, 103, 2, "Lower Level - Regenerate Point",3,114);

            addStory(107, StoryData.storyDataTypeEnum.Video, 134, 108, 2, "Into Vent",3,-1);
            addLoopToStory(107, 1);

            addStory(108, StoryData.storyDataTypeEnum.Video, 136, 109, 2, "Only Hope",3,-1);
            addLoopToStory(108, 4);

            // Video chain: 107 goes to 108, then 109, then checkpoint 201, which saves and resumes
            // at explore step 110.
            addStory(109, StoryData.storyDataTypeEnum.Video, 135, 201, 2, "Cut Loose",4,-1);
            addLoopToStory(109, 5);

            addStory(110, StoryData.storyDataTypeEnum.Explore, 110, 110, 3, "Old Power Plant",4,-1);
            addLoopToStory(110, 5);

            addStory(111, StoryData.storyDataTypeEnum.Explore, 111, 111, 2, "Old Power Plant - Suit Up",4,-1);
            addLoopToStory(111, 5);

            addStory(112, StoryData.storyDataTypeEnum.Explore, 112, 112, 2, "Old Power Plant - Locker Room",4,-1);
            addLoopToStory(112, 5);

            addStory(113, StoryData.storyDataTypeEnum.Explore, 113, 113, 2, "Old Power Plant - Shower",4,-1);
            addLoopToStory(113, 5);

            addStory(114, StoryData.storyDataTypeEnum.Explore, 114, 114, 2, "Old Power Plant - Lobby",4,-1);
            addLoopToStory(114, 5);

            addStory(115, StoryData.storyDataTypeEnum.Explore, 115, 115, 2, "Old Power Plant - Hallway",4,-1);
            addLoopToStory(115, 5);

            addStory(116, StoryData.storyDataTypeEnum.Explore, 116, 116, 2, "Old Power Plant - Meeting Room",4,-1);
            addLoopToStory(116, 5);

            addStory(117, StoryData.storyDataTypeEnum.Explore, 117, 117, 0, "Old Power Plant - Offices",4,-1);
            addLoopToStory(117, 5);

            addStory(118, StoryData.storyDataTypeEnum.Explore, 118, 118, 2, "Old Power Plant - Emergency Exit", 11,-1);
            addLoopToStory(118, 5);

            addStory(119, StoryData.storyDataTypeEnum.Conversation, 4, -1, 1, "Shadow First Call",4,-1);
            addLoopToStory(119, 5);

            addStory(120, StoryData.storyDataTypeEnum.Video, 118, 111, 1, "Leave Power Plant",4,-1);
            addLoopToStory(120, 5);

            addStory(121, StoryData.storyDataTypeEnum.Conversation, 5, -1, 1, "Shadow PreExit Call",4,-1);
            addLoopToStory(121, 5);

            addStory(122, StoryData.storyDataTypeEnum.Conversation, 6, -1, 1, "TPS Form A",4,-1);
            addLoopToStory(122, 5);

            addStory(123, StoryData.storyDataTypeEnum.Conversation, 7, -1, 1, "Schedule Meeting",4,-1);
            addLoopToStory(123, 5);

            addStory(124, StoryData.storyDataTypeEnum.Conversation, 8, -1, 1, "Hack Machine",4,-1);
            addLoopToStory(124, 5);

            addStory(125, StoryData.storyDataTypeEnum.Conversation, 9, -1, 1, "Meeting - Not Scheduled",4,-1);
            addLoopToStory(125, 5);

            addStory(126, StoryData.storyDataTypeEnum.Conversation, 15, -1, 1, "Meeting - Warrenn Overide",4,-1);
            addLoopToStory(126, 5);

            addStory(139, StoryData.storyDataTypeEnum.Conversation, 13, -1, 1, "Meeting - No Stamp",4,-1);
            addLoopToStory(139, 5);

            addStory(140, StoryData.storyDataTypeEnum.Video, 137, 204, -1, "Elevator Down",4,-1);
            addLoopToStory(140, 5);

            addStory(141, StoryData.storyDataTypeEnum.Video, 138, 110, -1, "Throwing Battery",4,-1);
            addLoopToStory(141, 5);

            addStory(142, StoryData.storyDataTypeEnum.Video, 351, 1007, 1, "Ride to New", 4, -1);
            
            addStory(127, StoryData.storyDataTypeEnum.Conversation, 11, -1, 1, "Calypso Returns",4,-1);

            addStory(129, StoryData.storyDataTypeEnum.Video, 333, 136, 1, "TPS Form Bad Ids", 4, -1);
            addStory(130, StoryData.storyDataTypeEnum.Video, 331, 131, 1, "TPS Form No Meeting", 4, -1);

            // Steps 131 to 137 that use death video 370 lead to death screen 1006.
            addStory(131, StoryData.storyDataTypeEnum.Video, 129, 132, 2, "Old Power Plant - Guards Alerted",11,370);
            addLoopToStory(131, 3);

            addStory(132, StoryData.storyDataTypeEnum.Action, 118, 118, 2, "Old Power Plant - Guards Attack",11,370);
            addLoopToStory(132, 3);

            addStory(133, StoryData.storyDataTypeEnum.Video, 130, 134, 2, "Old Power Plant - Transport Arrives",11,370);
            addLoopToStory(133, 6);

            addStory(134, StoryData.storyDataTypeEnum.Conversation, 12, -1, 1, "Leaving Old Power Plant",11,-1); 
            addLoopToStory(134, 6);

            addStory(135, StoryData.storyDataTypeEnum.Video, 124, 115, 2, "Exit to Hall",4,-1);
            addLoopToStory(135, 6);

            addStory(136, StoryData.storyDataTypeEnum.Video, 129, 137, 2, "Old Power Plant - Guards Alerted", 11, 370);

            addStory(137, StoryData.storyDataTypeEnum.Action, 118, 118, 2, "Old Power Plant - Guards Attack", 11, 370);

            addStory(138, StoryData.storyDataTypeEnum.Video, 131, 133, 2, "Processor on the Fritz",11,-1);

            // Story 1004 ends at the full main menu 1002, which videoEnded swaps for 1102 in trial
            // mode. Steps 1001, 1005 and 1006 are the death screens.
            addStory(1007, StoryData.storyDataTypeEnum.Conversation, 16, 1002, -1, "Credits", -1, -1);
            addLoopToStory(1007, 6);

            addStory(1000, StoryData.storyDataTypeEnum.Video, 1, 1003, 2, "Credits",-1,-1);
            addLoopToStory(1000, 6);

            addStory(1001, StoryData.storyDataTypeEnum.Conversation, 101, -1, 2, "DeadA",-1,-1);
            addLoopToStory(1001, 4);

            addStory(1005, StoryData.storyDataTypeEnum.Conversation, 105, -1, 2, "DeadB", -1,-1);
            addLoopToStory(1005, 4);

            addStory(1006, StoryData.storyDataTypeEnum.Conversation, 106, -1, 2, "DeadC", -1,-1);
            addLoopToStory(1006, 4);
            
            addStory(1002, StoryData.storyDataTypeEnum.Conversation, 100, -1, 2, "Main Menu",-1,-1);
            addLoopToStory(1002, 1);

            addStory(1102, StoryData.storyDataTypeEnum.Conversation, 110, -1, 2, "Main Menu Trial", -1,-1);
            addLoopToStory(1102, 1);

            addStory(1003, StoryData.storyDataTypeEnum.CheckPoint, 357, 1004, 2, "Loading Content",-1,-1);
            addLoopToStory(1003, 6);

            addStory(1004, StoryData.storyDataTypeEnum.Video, 363, 1002, -1, "Start Menu Pressed",-1,-1);
            addLoopToStory(1004, 6);

            // Loading this step only raises quitGame.
            addStory(2000, StoryData.storyDataTypeEnum.QuitGame, -1, -1, -1, "Quit Game", -1,-1);

            // Checkpoints 200–204 share video 369, which loadStory treats as a save. Each nextId
            // is the resume point written to coreData.currentStory, except for 203, which is
            // overridden to 8.
            addStory(200, StoryData.storyDataTypeEnum.CheckPoint, 369, 102, -1, "Checkpoint Training Room",-1,-1);
            addLoopToStory(200, 4);

            addStory(201, StoryData.storyDataTypeEnum.CheckPoint, 369, 110, -1, "Checkpoint Start Old Power Plant",-1,-1);
            addLoopToStory(201, 5);

            addStory(202, StoryData.storyDataTypeEnum.CheckPoint, 369, 114, -1, "Checkpoint - Meeting Request",-1,-1);
            addLoopToStory(202, 5);

            addStory(203, StoryData.storyDataTypeEnum.CheckPoint, 369, 1, -1, "Checkpoint - Visit CEO Warrenn",-1,-1);
            addLoopToStory(203, 3);

            addStory(204, StoryData.storyDataTypeEnum.CheckPoint, 369, 114, -1, "Checkpoint Power Plant",-1,-1);
            addLoopToStory(204, 5);

        }

        

    }
}
