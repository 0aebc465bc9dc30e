/*
 * Runs the per-frame gameplay state of an action and explore game. It moves a target reticle from
 * right-stick input, resolves gun shots against enemies and layered background sprites with a
 * per-pixel alpha test, and drives the explore, search, examine and power-fix flows. One
 * CurrentDisplayManagers instance owns the hero, enemy, background, target, popup and sound
 * managers. It shares lists and status objects with them by reference, so start and addReferences
 * must run before the per-frame methods. gameMainState picks the active flow; updateTarget in
 * Explore fills currentExamId, currentExamineData and the found/explore flags that
 * examCurrentPosition, UIDisplaySearching and proccessUIInput then read.
 */
namespace GenericActionGameDisplay
{
    using System;
    using System.Collections.Generic;
    using System.Linq;


    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;
    using StoryData;
    using System.Xml.Serialization;
    using GenericActionGameDisplay.Data;

    /// <summary>
    /// Holds the shared state and the sub-managers; most public methods are meant to be called once
    /// per frame from the game loop, and many of them communicate only through the private fields
    /// below.
    /// </summary>
    public class CurrentDisplayManagers
    {
        #region ObjectDefinitions


        /// <summary>
        /// Current camera shake offset and an integer level for it; neither is read or written
        /// anywhere in this class.
        /// </summary>
        public class screenShakeData
        {
            public Vector2 currentShake { get; set; }

            public int currentShakeLevel = 0;

        }

        /// <summary>
        /// One horizontal band of the room. When isRoomSettings is set, xStart..xEnd are the hero's
        /// movement limits; otherwise the band is a cover spot the hero can take while standing
        /// strictly inside it.
        /// </summary>
        public class coverData
        {
            public float xStart { get; set; }

            public float xEnd { get; set; }

            /// <summary>
            /// Matched against background clip ids when a cover is inactivated and against
            /// heroStatus.coverId when the hero is already in cover.
            /// </summary>
            public int bgClipId { get; set; }

            public bool isAvailable { get; set; }

            public bool isRoomSettings { get; set; }

        }

        /// <summary>
        /// A piece of on-screen text keyed by id; addSpriteText updates an existing entry with the
        /// same id instead of adding a second one.
        /// </summary>
        public class spriteText
        {
            public int id = 0;
            public int type = 0;
            public string text = "";
            public Vector2 position = Vector2.Zero;
            public bool isDisplayed = false;
        }

        /// <summary>
        /// Damage aimed at the hero, queued into the pending list that addReferences shares with
        /// the hero manager.
        /// </summary>
        public class damageData
        {
            public int amount { get; set; }
            public damageTypeEnum type { get; set; }
        }

        /// <summary>
        /// Damage landed on a non-hero sprite by checkForTargetHit; adjTargetPosition is the hit
        /// point relative to the sprite's top-left corner, not a screen position.
        /// </summary>
        public class damageDataNoHero
        {
            public int amount { get; set; }
            public int entityId { get; set; }
            public Vector2 adjTargetPosition { get; set; }
            public DisplayDataGameVersion.ObjectTypeEnum objectType { get; set; }
        }

        public class SnapObjects
        {
            public String snapType { get; set; }

            public String objectName { get; set; }

            public Vector2 snapLocation { get; set; }

            public bool isActive { get; set; }

            public locationEnum location { get; set; }

            public enum locationEnum { Left, Center, Right, Free };
        }




        #endregion

        #region Declarations and Initialization

        #region enums
        /// <summary>
        /// Result of a reticle proximity check. OnButDOnt counts as on target in explore mode but
        /// moves the reticle at the far-away speed.
        /// </summary>
        public enum TargetDistance { On, Close, Not, OnButDOnt };
               public enum damageTypeEnum { Head, Body, NA };
               /// <summary>
               /// Only Action and Explore move the reticle in updateTarget; the other states are
               /// set here and read elsewhere to choose which screen or flow runs.
               /// </summary>
               public enum gameMainStateEnum
               {
                   Action, Explore, ExploreAction, ExploreVideo, Video, VideoCheckPoint, PopupMessage, UI,
                   Searching, PowerUI, GotoDataFragment, GotoDataDisplay, GotoMessage, CheckPointSave, Conversation, LoadGame
               }

        #endregion


        #region init
        public SpriteFont myFontWrap;
        public HeroDisplayManager heroDM = new HeroDisplayManager();
        /// <summary>
        /// The same instance is handed to heroDM in addReferences, so cover, shield, death and
        /// target-position changes made here are seen by the hero manager.
        /// </summary>
        HeroStatusData heroStatus = new HeroStatusData();
        public EnemyDataManger enemyDM = new EnemyDataManger();
        public BackgroundDisplayManager backgroundDM = new BackgroundDisplayManager();
        public DisplayExploreSearchWindow displayExploreSearchWindow = new DisplayExploreSearchWindow();
        public GunPopupDisplayManager gunPopupDM = new GunPopupDisplayManager();
        public BatteryPopupDisplayManager batteryPopupDM = new BatteryPopupDisplayManager();
        /// <summary>
        /// Queue of videos to play; addVideo overloads append to it and proccessUIInput treats a
        /// non-empty list as a reason to defer a story load.
        /// </summary>
        public List<VideoData> myVideoList = new List<VideoData>();
        /// <summary>
        /// Persistent story flags; start shares this exact list with the background, enemy and hero
        /// managers, and addUniqueVariable keeps it free of duplicates.
        /// </summary>
        public List<string> variables = new List<string>();
        public List<string> fireGunVariables = new List<string>();
        /// <summary>
        /// Variables held back until addPendingVariablesVideo runs after the clip started by a
        /// PlayClip choice.
        /// </summary>
        public List<string> pendingVariablesPostVideo = new List<string>();
        public gameMainStateEnum gameMainState = gameMainStateEnum.Action;
        public gameMainStateEnum previousGameMainState = gameMainStateEnum.Action;
        public TargetDisplayManager targetDM = new TargetDisplayManager();
        public EnemyAISampleA enemyAISampleA = new EnemyAISampleA();
        public List<Game1.effectListData> effectList = new List<Game1.effectListData>();
        /// <summary>
        /// Shared with heroDM in addReferences; updateEnemy also appends to it through
        /// heroDM.damagePendingList, which is the same list after wiring.
        /// </summary>
        List<damageData> damagePendingList = new List<damageData>();
        List<damageDataNoHero> damageListNonHero = new List<damageDataNoHero>();
        public List<SnapObjects> mySnapLocations = new List<SnapObjects>();
        /// <summary>
        /// Reticle position in screen pixels; joystick movement, hero offsets and bounceCamera all
        /// add to it.
        /// </summary>
        public Vector2 currentTarget = new Vector2(0, 0);
        public string debugTargetTest = "";
        public SnapObjects.locationEnum currentSnapLocation = SnapObjects.locationEnum.Free;
        public SoundEffectsManager soundEM = new SoundEffectsManager();
        public List<TextureData> myCurrentTextures = new List<TextureData>();
        public List<coverData> coverDataList = new List<coverData>();
        /// <summary>
        /// A separate GameTime from the one passed into updateTarget; the popup, shield and enemy
        /// update calls use this field.
        /// </summary>
        public GameTime gameTime = new GameTime();
        public bool isActionMode = true;
        /// <summary>
        /// Set when the last explore target check resolved an examine or search id;
        /// examCurrentPosition does nothing while it is false.
        /// </summary>
        private bool foundExploreSearchTarget = false;
        /// <summary>
        /// True when the found target is an examine target (popup or choice window) rather than a
        /// search target.
        /// </summary>
        private bool isExplore = false;
        private List<PowerData> currentPowerDataList = new List<PowerData>();
        public List<spriteText> spriteTextList = new List<spriteText>();
        public screenShakeData screenShake = new screenShakeData();
        private SearchResultData searchData = new SearchResultData();
        /// <summary>
        /// Examine or search id under the reticle, -1 for none; reset at the start of each target
        /// check and also overwritten through out parameters of enemy hit tests.
        /// </summary>
        private int currentExamId = -1;
        private ExamineData currentExamineData = new ExamineData();
        private ShieldHPDisplayManager shieldHPDM = new ShieldHPDisplayManager();
        public bool isDisplayShieldHP = false;
        /// <summary>
        /// Id handed to the data fragment or data display screen when a search result switches to
        /// those states.
        /// </summary>
        public int examIdForDataFragDM = -1;
        /// <summary>
        /// Empty when nothing was picked up, the inventory item name when it was newly added, or
        /// "AlreadyIN" when the item was already held; set by checkForNewInvetoryItem and read by
        /// examCurrentPosition.
        /// </summary>
        private String inventoryItem = "";
        private float inventoryTextOffset = 0;
        private int performanceCounter = 0;
        private int resultCount = 0;
        private int searchType = 0;

        #endregion


        #endregion


        #region Actions


        private spriteText s = new spriteText();
        private bool findSpriteText = false;
        /// <summary>
        /// Upserts by id: the first entry with a matching id gets the new position and text and is
        /// shown again, while type is only taken when the entry is created, so a later call with a
        /// different type keeps the old one.
        /// </summary>
        public void addSpriteText(int id, int type, Vector2 position, String text)
        {
            findSpriteText = false;
            foreach (spriteText currentSprite in spriteTextList)
            {
                if (currentSprite.id == id)
                {
                    currentSprite.position = position;
                    currentSprite.text = text;
                    currentSprite.isDisplayed = true;
                    findSpriteText = true;
                    break;
                }
            }
            if (!findSpriteText)
            {
                spriteText newSprite = new spriteText();
                newSprite.id = id;
                newSprite.position = position;
                newSprite.type = type;
                newSprite.text = text;
                newSprite.isDisplayed = true;
                spriteTextList.Add(newSprite);
            }
        }

        #region Video

        /// <summary>
        /// Copies the first reference video with a matching id into the play queue; an unknown id
        /// adds nothing.
        /// </summary>
        public void addVideo(int videoID)
        {
            foreach (VideoData refVideo in backgroundDM.masterCollection.myVideoRefList)
            {
                if (refVideo.videoId == videoID)
                {
                    myVideoList.Add(refVideo);
                    break;
                }
            }
        }
        #endregion

        #region Audio

        public void addPlayingSoundToHero(String sound)
        {
            heroStatus.trainingSoundPlaying = sound;
        }

        public void resetPlayingSoundToHero()
        {
            // Clears the training sound name so the hero status reports no training sound playing.
            if (heroStatus.trainingSoundPlaying != "") heroStatus.trainingSoundPlaying = "";
        }


        #endregion

        #region VideoSetEvent
        /// <summary>
        /// Checks the master collection for an event tied to the current story id and the saved
        /// progress.
        /// </summary>
        public void checkForExploreEvent(GameStoryCollection gameStory, CoreSaveData coreSaveData)
        {
            backgroundDM.masterCollection.checkForEvent(gameStory.getCurrentStoryId(), coreSaveData);
        }

        /// <summary>
        /// Queues the background's looping video when checkForLoopingVideo reports one, meaning any
        /// id other than -1.
        /// </summary>
        public void addBGVideo()
        {
            int refId = backgroundDM.checkForLoopingVideo();
            if (refId != -1)
            {
                addVideo(refId);
            }
        }

        #endregion

        #region Health
        /// <summary>
        /// Adds bonus health to the shield display and sets both current and maximum HP to 500, so
        /// the hero ends at full health.
        /// </summary>
        public void addHealthBonus()
        {
            shieldHPDM.addBonusHealth();
            heroDM.hp = 500;
            heroDM.maxHp = 500;
        }

        public void addHealthHealing()
        {
            shieldHPDM.addBonusHealth();
            heroDM.hp = 500;
            heroDM.maxHp = 500;
        }

        /// <summary>
        /// Restores HP to the current maximum and resets the battery's shield charge for the
        /// post-death state.
        /// </summary>
        public void reviveHeroFromDeath()
        {
            heroStatus.isDead = false;
            heroDM.hp = heroDM.maxHp;
            heroDM.currentBattery.resetShieldChargePostDeath();
        }

        public void updateHeroBatteryStatus()
        {
            heroStatus.currentShieldLevel = heroDM.currentBattery.getCurrentEU();
        }


        /// <summary>
        /// Draws only when both the local flag and the hero status flag are on; the shield/HP
        /// graphics are followed by the charge text in slots 10 and 11.
        /// </summary>
        public void displayShieldHP(SpriteDisplayDataManager spriteDM, SpriteFont font)
        {
            if (isDisplayShieldHP & heroStatus.isShieldDisplayOn)
            {
                shieldHPDM.addShieldHeathDisplay(spriteDM, heroDM.currentBattery, heroDM.maxHp, heroDM.hp, gameTime, heroStatus);
                addSpriteTextShieldHP(font);
            }
        }

        #endregion


        #endregion

        #region Cover

        /// <summary>
        /// Consumes the background's inactivate request: the id is read and reset to -1 first, so
        /// each request is handled once, and every cover entry with that clip id becomes
        /// unavailable.
        /// </summary>
        public void checkForInactiveCover()
        {
            int hold = backgroundDM.inActivateCoverId;
            backgroundDM.inActivateCoverId = -1;
            if (hold != -1)
            {
                foreach (coverData currentCoverData in coverDataList)
                {
                    if (currentCoverData.bgClipId == hold)
                        currentCoverData.isAvailable = false;
                }
            }
        }

        #endregion

        #region Damage

        /// <summary>
        /// Queues a hit on the hero with a body location; the hero manager drains this list, since
        /// it holds the same reference.
        /// </summary>
        public void addPendingDamage(int amount, damageTypeEnum type)
        {
            damageData damage = new damageData();
            damage.amount = amount;
            damage.type = type;
            damagePendingList.Add(damage);
        }



        #endregion

        #region movementParam
        /// <summary>
        /// Takes the first available room-settings band as the hero's X range. If none is
        /// available, the previous limits stay in place.
        /// </summary>
        public void addHeroMovementConstrainsts()
        {

            foreach (coverData currentCoverData in coverDataList)
            {
                if (currentCoverData.isRoomSettings & currentCoverData.isAvailable)
                {
                    heroDM.XRoomMin = currentCoverData.xStart;
                    heroDM.XRoomMax = currentCoverData.xEnd;
                    break;
                }
            }

        }
        #endregion

        #region Cover

        /// <summary>
        /// Recomputed each call: pendingCoverId starts at -1 and takeCover at false. Out of cover,
        /// every available non-room band whose open interval holds the hero's X sets them, and with
        /// overlapping bands the last one in the list wins. For example, with X = 150 and a band
        /// 100..200 the hero can take cover, but at X = 100 the hero cannot.
        /// </summary>
        public void checkCover()
        {
            heroStatus.pendingCoverId = -1;
            backgroundDM.takeCover = false;
            if (heroDM.getCurrentAction() != HeroStatusData.currentAction.Cover)
            {
                foreach (coverData currentCoverData in coverDataList)
                {
                    if (heroDM.basePosition.X > currentCoverData.xStart & heroDM.basePosition.X < currentCoverData.xEnd
                        & currentCoverData.isAvailable & !currentCoverData.isRoomSettings)
                    {
                        backgroundDM.takeCover = true;
                        heroStatus.pendingCoverId = currentCoverData.bgClipId;
                    }
                }
            }
            else
            {
                // In cover, the search stops at the first entry whose clip id matches coverId,
                // whether that cover is available or not.
                foreach (coverData currentCoverData in coverDataList)
                {
                    if (currentCoverData.bgClipId == heroStatus.coverId)
                    {
                        if (currentCoverData.isAvailable)
                        {
                            heroStatus.pendingCoverId = heroStatus.coverId;
                            heroStatus.coverId = 1;
                        }
                        break;
                    }
                }
            }
        }
        #endregion

        #region Enemy

        /// <summary>
        /// Enemies are checked first while the enemy AI is active, and an On result returns at
        /// once. In action mode the background check then replaces any enemy result, so an enemy
        /// Close can become Not.
        /// </summary>
        TargetDistance checkEnemyForTarget(Vector2 currentLocation, Boolean isAlive, SpriteRectableDisplayManager spriteRDM)
        {
            currentExamId = -1;
            isExplore = false;
            TargetDistance onTarget = TargetDistance.Not;
            foundExploreSearchTarget = false;
            if (enemyAISampleA.isActive)
            {
                // The third argument differs from the explore and removal paths, which pass true.
                onTarget = enemyDM.checkTarget(currentLocation, isAlive, false, spriteRDM);
                if (onTarget == TargetDistance.On) return onTarget;
            }

            if (isActionMode)
                onTarget = backgroundDM.checkTargetAction(currentLocation, spriteRDM);
            else
            {
                if (currentExamId != -1)
                {
                    foundExploreSearchTarget = true;
                    isExplore = true;
                    currentExamineData = backgroundDM.masterCollection.getExamineDataByID(currentExamId);

                    onTarget = TargetDistance.On;
                }
            }

            if (onTarget == TargetDistance.On) return onTarget;
            else return onTarget;
        }

        /// <summary>
        /// Runs the enemy check and hit test against both the foreground and background layers.
        /// What matters to callers is currentExamId, which the hit tests rewrite through their out
        /// parameter; the local distance result is not returned.
        /// </summary>
        void removeExamIdForSelected(Vector2 currentLocation, Boolean isAlive, SpriteRectableDisplayManager spriteRDM)
        {
            isExplore = false;
            TargetDistance onTarget = TargetDistance.Not;
            if (enemyAISampleA.isActive)
            {
                onTarget = enemyDM.checkTarget(currentLocation, isAlive, true, spriteRDM);
                if (onTarget == TargetDistance.On)
                {
                    if (enemyDM.testFiredAt(false, currentLocation, myCurrentTextures, 0, EnemyDisplayManagerBase.positionEnum.FG, out currentExamId, true, spriteRDM))
                        onTarget = TargetDistance.On;
                    else onTarget = TargetDistance.Close;
                }
            }

            if (enemyAISampleA.isActive)
            {
                onTarget = enemyDM.checkTarget(currentLocation, isAlive, true, spriteRDM);
                if (onTarget == TargetDistance.On)
                {
                    if (enemyDM.testFiredAt(false, currentLocation, myCurrentTextures, 0, EnemyDisplayManagerBase.positionEnum.BG, out currentExamId, true, spriteRDM))
                        onTarget = TargetDistance.On;
                    else onTarget = TargetDistance.Close;
                }
            }
        }

        /// <summary>
        /// An enemy on the background layer that passes the hit test returns On with its exam id.
        /// Otherwise the background examine check sets both currentExamId and the result, replacing
        /// an enemy Close.
        /// </summary>
        TargetDistance checkEnemyForTargetExplorer(Vector2 currentLocation, Boolean isAlive, Boolean examRequired, SpriteRectableDisplayManager spriteRDM)
        {
            currentExamId = -1;
            isExplore = false;
            test = TargetDistance.Not;
            if (enemyAISampleA.isActive)
            {
                test = enemyDM.checkTarget(currentLocation, isAlive, true, spriteRDM);
                if (test == TargetDistance.On)
                {
                    if (enemyDM.testFiredAt(false, currentLocation, myCurrentTextures, 0, EnemyDisplayManagerBase.positionEnum.BG, out currentExamId, false, spriteRDM))
                        return test;
                    else
                        test = TargetDistance.Close;
                }
            }

            currentExamId = backgroundDM.checkTargetExamine(currentLocation, out test, spriteRDM);

            return test;

        }
        /// <summary>
        /// Scratch fields shared by the target methods; the out parameters named i inside the
        /// helpers write back into this field when callers pass it.
        /// </summary>
        int i = 0;
        bool onTarget = false;
        bool changed = false;
        TargetDistance t = TargetDistance.On;
        TargetDistance test = TargetDistance.Not;


        /// <summary>
        /// Maps the target distance to one of three speeds: i1 when on target, i2 when close and i3
        /// otherwise. In action mode the speeds are 2, 8 and 10 pixels per full stick deflection.
        /// </summary>
        void checkIfNextToTarget(Vector2 currentLocation, out int i, int i1, int i2, int i3, Boolean isAlive, SpriteRectableDisplayManager spriteRDM)
        {
            i = i1;
            debugTargetTest = "";
            switch (checkEnemyForTarget(currentLocation, isAlive, spriteRDM))
            {
                case TargetDistance.On:
                    i = i1;
                    break;
                case TargetDistance.Close:
                    i = i2;
                    break;
                default:
                    i = i3;
                    break;
            }
        }

        /// <summary>
        /// Besides the speed, it records whether an examine or search target was found and loads
        /// its examine data. isExplore comes from that data's isExamine flag and is left false when
        /// no id was found.
        /// </summary>
        bool checkIfNextToTargetExplorer(Vector2 currentLocation, out int i, int i1, int i2, int i3, Boolean isAlive, SpriteRectableDisplayManager spriteRDM)
        {
            onTarget = false;
            i = i1;
            debugTargetTest = "";
            currentExamId = -1;
            foundExploreSearchTarget = false;

            t = checkEnemyForTargetExplorer(currentLocation, isAlive, true, spriteRDM);
            if (currentExamId != -1)
            {
                foundExploreSearchTarget = true;
                currentExamineData = backgroundDM.masterCollection.getExamineDataByID(currentExamId);
                isExplore = currentExamineData.isExamine;
            }
            switch (t)
            {
                case TargetDistance.On:
                    i = i1;
                    onTarget = true;
                    break;
                case TargetDistance.Close:
                    i = i2;
                    break;
                // Counts as on target so the label logic runs, but moves at the same speed as
                // being far away.
                case TargetDistance.OnButDOnt:
                    i = i3;
                    onTarget = true;
                    break;
                default:
                    i = i3;
                    break;
            }
            return onTarget;





        }


        /// <summary>
        /// Dispatches on gameMainState; every state other than Action and Explore leaves the
        /// reticle untouched and returns false.
        /// </summary>
        public bool updateTarget(Vector2 joyRightVector, SpriteDisplayDataManager spriteDM, GameTime gameTime,
            SpriteRectableDisplayManager spriteRDM)
        {
            switch (gameMainState)
            {
                case gameMainStateEnum.Action:
                    return updateTargetAction(joyRightVector, spriteDM, gameTime, spriteRDM);
                case gameMainStateEnum.Explore:
                    return updateTargetExplore(joyRightVector, spriteDM, gameTime, spriteRDM);
                default:
                    return false;
            }
        }


        /// <summary>
        /// The speed is computed once, before moving, from the current reticle position: 4 on
        /// target and 5 otherwise. A stick X of -0.5 on target moves the reticle 2 pixels left.
        /// </summary>
        bool updateTargetExplore(Vector2 joyRightVector, SpriteDisplayDataManager spriteDM, GameTime gameTime,
            SpriteRectableDisplayManager spriteRDM)
        {



            i = 6;
            onTarget = false;
            onTarget = checkIfNextToTargetExplorer(currentTarget, out i, 4, 5, 5, false, spriteRDM);


            // A dead zone of 0.1 on each axis ignores small stick drift.
            if (joyRightVector.X < -0.1f)
            {
                currentTarget.X -= i * Math.Abs(joyRightVector.X);
            }
            else       if (joyRightVector.X > 0.1f)
            {
                currentTarget.X += i * Math.Abs(joyRightVector.X);
            }

            //get the js information

            if (joyRightVector.Y < -0.1f)
            {

                // Screen Y grows downward, so pushing the stick down (negative Y) raises the
                // reticle's Y value.
                currentTarget.Y += i * Math.Abs(joyRightVector.Y);
            }
            else
            if (joyRightVector.Y > 0.1f)
            {
                currentTarget.Y -= i * Math.Abs(joyRightVector.Y);
            }

            // The hero offset is passed to the arrow update but not added to the reticle as it is
            // in action mode; it is zeroed afterwards so each offset is used for only one frame.
            currentTarget = targetDM.updateTargetArrow(gameTime, currentTarget, heroDM.currentTargetOffset, true);
            heroDM.currentTargetOffset = Vector2.Zero;

            // The label is "Explore" for examine targets and "Search" for search targets, re-read
            // from the master collection by id; with no target it is "NA".
            if (onTarget & currentExamId != -1)
            {
                if (backgroundDM.masterCollection.getExamineDataByID(currentExamId).isExamine)
                    targetDM.updateTarget(spriteDM, "Explore", "Explore");
                else targetDM.updateTarget(spriteDM, "Explore", "Search");

            }
            else targetDM.updateTarget(spriteDM, "Explore", "NA");
            return false;



        }

        /// <summary>
        /// Each axis recomputes the speed from the reticle's position at that moment, so the Y step
        /// uses the position after the X move. For example, a stick X of 0.5 with nothing near
        /// moves 10 * 0.5 = 5 pixels.
        /// </summary>
        bool updateTargetAction(Vector2 joyRightVector, SpriteDisplayDataManager spriteDM, GameTime gameTime,
            SpriteRectableDisplayManager spriteRDM)
        {
            i = 6;
            changed = false;
            if (joyRightVector.X < -0.1f)
            {
                checkIfNextToTarget(currentTarget, out i, 2, 8, 10, true, spriteRDM);
                currentTarget.X -= i * Math.Abs(joyRightVector.X);
                changed = true;
            }
            else
                   if (joyRightVector.X > 0.1f)
            {
                checkIfNextToTarget(currentTarget, out i, 2, 8, 10, true, spriteRDM);
                currentTarget.X += i * Math.Abs(joyRightVector.X);
                changed = true;
            }

            //get the js information

            if (joyRightVector.Y < -0.1f)
            {
                checkIfNextToTarget(currentTarget, out i, 2, 8, 10, true, spriteRDM);

                currentTarget.Y += i * Math.Abs(joyRightVector.Y);
                changed = true;
            }
            else if (joyRightVector.Y > 0.1f)
            {
                checkIfNextToTarget(currentTarget, out i, 2, 8, 10, true, spriteRDM);
                currentTarget.Y -= i * Math.Abs(joyRightVector.Y);
                changed = true;
            }

            // The hero's target offset is added before the arrow update and then zeroed, so each
            // offset shifts the reticle once.
            currentTarget += heroDM.currentTargetOffset;
            currentTarget = targetDM.updateTargetArrow(gameTime, currentTarget, heroDM.currentTargetOffset, false);
            heroDM.currentTargetOffset = Vector2.Zero;

            targetDM.updateTarget(spriteDM, "Action", "NA");
            return false;



        }


        public bool getTarget(String direction)
        {
            return false;
        }
        #endregion


        #region General Maintenance

        /// <summary>
        /// True while current HP is below the maximum.
        /// </summary>
        public bool needsHP()
        {
            if (heroDM.hp < heroDM.maxHp) return true;
            else return false;
        }

        #region ActionRelated

        #region Gun
        public bool heroFiresGun(Vector2 targetPosition, List<DisplayDataGameVersion> displayList, int damage)
        {
            return false;
        }

        /// <summary>
        /// Tests hit layers front to back, starting at the largest depth below 0.6, and skips hero
        /// and effect sprites. A point must fall inside a sprite's on-screen rectangle and on an
        /// opaque pixel. The first such hit records its exam id, queues damage when damage &gt; 0
        /// and returns 0.
        /// </summary>
        public int checkForTargetHit(Vector2 targetPosition, List<DisplayDataGameVersion> displayList, int damage,
            SpriteRectableDisplayManager spriteRDM)
        {
            distanceFromObject = 0;
            p.X = (int)targetPosition.X;
            p.Y = (int)targetPosition.Y;

            maxDepth = .6f;
            adjRect = Rectangle.Empty;

            // parseDisplayList returns a strictly smaller depth each round, so the loop ends when
            // it returns 0; sprites at depth 0 or below, or at 0.6 or above, are never tested.
            while (maxDepth != 0)
            {

                maxDepth = parseDisplayList(displayList, maxDepth);
                if (maxDepth != 0)
                {
                    foreach (DisplayDataGameVersion display in displayList)
                    {
                        // Several sprites can share a depth; they are tried in list order and the
                        // first opaque hit wins.
                        if (display.depth == maxDepth)
                        {
                            if (display.objectType != DisplayDataGameVersion.ObjectTypeEnum.Hero &
                                display.objectType != DisplayDataGameVersion.ObjectTypeEnum.Effect)
                            {
                                tempRectangle = spriteRDM.getSpriteRectangle(display.textureName, display.baseImageName, display.currentFrame);
                                adjRect = new Rectangle((int)display.position.X, (int)display.position.Y, tempRectangle.Width, tempRectangle.Height);
                                if (adjRect.Contains(p))
                                {
                                    // For example, with a target of (130,90), a sprite at (100,80)
                                    // and a source rectangle at (64,0), pInsideRec is (30,10) and
                                    // the sheet point pOffset is (94,10).
                                    pOffset = p;
                                    pOffset.X -= (int)display.position.X;
                                    pOffset.Y -= (int)display.position.Y;
                                    pInsideRec = pOffset;
                                    pOffset.X += tempRectangle.X;
                                    pOffset.Y += tempRectangle.Y;
                                    foreach (TextureData myTexture in myCurrentTextures)
                                    {
                                        if (myTexture.textureName == display.textureName)
                                        {
                                                // The alpha map is of the whole sheet, so it is
                                                // indexed with the sheet point pOffset.
                                                if (myTexture.containsAlpha[pOffset.X, pOffset.Y])
                                                {
                                                    currentExamId = display.examId;
                                                    if (damage > 0)
                                                    {
                                                        damageDataNoHero holdDamage = new damageDataNoHero();
                                                        holdDamage.amount = damage;
                                                        holdDamage.entityId = display.objectId;
                                                        holdDamage.objectType = display.objectType;
                                                        holdDamage.adjTargetPosition = new Vector2(pInsideRec.X, pInsideRec.Y);
                                                        damageListNonHero.Add(holdDamage);
                                                    }
                                                    return 0;
                                                }
                                        }
                                    }
                                }

                            }
                        }
                    }

                }
            }
            return distanceFromObject;

        }

        /// <summary>
        /// Returns the greatest depth strictly below currentMaxDepth among non-hero, non-effect
        /// entries, or 0 when none is left. For example, depths 0.5, 0.3 and 0.3 with a start of
        /// 0.6 give 0.5, then 0.3, then 0.
        /// </summary>
        float parseDisplayList(List<DisplayDataGameVersion> displayList, float currentMaxDepth)
        {
            float hold = 0;
            foreach (DisplayDataGameVersion display in displayList)
            {
                if (display.depth < currentMaxDepth)
                {
                    if (display.objectType != DisplayDataGameVersion.ObjectTypeEnum.Hero &
                        display.objectType != DisplayDataGameVersion.ObjectTypeEnum.Effect)
                    {
                        if (hold < display.depth) hold = display.depth;
                    }
                }
            }
            return hold;
        }

        /// <summary>
        /// Tries layers in a fixed order: foreground enemies, the middle background, background
        /// enemies, then the basic background. The first hit ends the shot, and a total miss puts
        /// the damage on the default background. Only enemy hits record heroStatus.targetPosition.
        /// </summary>
        public bool fireGun(Vector2 targetPosition, List<TextureData> myCurrentTextures, int damage, SpriteRectableDisplayManager spriteRDM)
        {
            bool hold = false;

            if (enemyAISampleA.isActive)
            {
                // The enemy hit test also rewrites currentExamId through its out parameter, even
                // in action mode.
                hold = enemyDM.testFiredAt(true, targetPosition, myCurrentTextures, damage, EnemyDisplayManagerBase.positionEnum.FG, out currentExamId, false, spriteRDM);
                if (hold)
                {
                    heroStatus.targetPosition = targetPosition;
                    return true;
                }
            }

            hold = backgroundDM.testFiredAt(targetPosition, myCurrentTextures, damage, BackgroundDisplayManager.baseStateEnum.MGBase, spriteRDM);
            if (hold) return true;
            if (enemyAISampleA.isActive)
            {
                hold = enemyDM.testFiredAt(true, targetPosition, myCurrentTextures, damage, EnemyDisplayManagerBase.positionEnum.BG, out currentExamId, false, spriteRDM);
                if (hold)
                {
                    heroStatus.targetPosition = targetPosition;
                    return true;
                }
            }
            hold = backgroundDM.testFiredAt(targetPosition, myCurrentTextures, damage, BackgroundDisplayManager.baseStateEnum.BGBasic, spriteRDM);
            if (hold) return true;
            else
            {
                backgroundDM.addDamageToDefaultBG(targetPosition, damage);
                return false;
            }
        }

        /// <summary>
        /// Applies all cover damage the enemies report to the cover the hero is using.
        /// </summary>
        public void addDamageFromCover()
        {
            int amount = enemyDM.getTotalCoverDamage();
            backgroundDM.addCoverDamage(amount, heroStatus.coverId);
        }

        #endregion
        #region Test
        /// <summary>
        /// Scratch values shared by checkForTargetHit; maxDepth is reset to 0.6 at the start of
        /// every call.
        /// </summary>
        private int distanceFromObject = 0;
        private Point p = new Point();
        private Point pOffset = new Point();
        private Point pInsideRec = new Point();
        private float maxDepth = .6f;
        private Rectangle adjRect = Rectangle.Empty;
        private Color[] retrievedColor = new Color[1];
        private Rectangle tempRectangle = Rectangle.Empty;

        #endregion

        #region General
        /// <summary>
        /// Shifts the reticle by the given amounts; note the argument order is y first, then x.
        /// </summary>
        public void bounceCamera(int y, int x)
        {
            currentTarget.X += x;
            currentTarget.Y += y;
        }
        #endregion

        #endregion


        #endregion

        /// <summary>
        /// Makes the three managers refer to this same variables list, so flags added here through
        /// addUniqueVariable are visible to them without copying.
        /// </summary>
        public void start()
        {
            backgroundDM.variables = variables;
            enemyDM.variables = variables;
            heroDM.variables = variables;
        }


        /// <summary>
        /// Must run before the per-frame methods. It shares the master collection, effect list,
        /// pending hero damage list and hero status with the hero manager, creates battery 1 in the
        /// story inventory and makes it current, and points the hero at that current battery. It
        /// then wires and activates the enemy AI and gives the background manager the same
        /// collection and effect list.
        /// </summary>
        public void addReferences(GenericActionGameDisplay.Data.DisplayDataMasterCollection masterCollection, GameStoryCollection gameStory)
        {
            heroDM.masterCollection = masterCollection;
            heroDM.addTestData();
            heroDM.effectList = effectList;
            heroDM.damagePendingList = this.damagePendingList;
            heroDM.heroStatus = this.heroStatus;
            BatteryData hold = new BatteryData();
            hold.addBattery(1, "Adams/42", 1000, 20, 0.5m, 0.25m, 1);
            gameStory.coreData.addBatteryToInventory(hold);
            gameStory.coreData.makeBatteryCurrent(1);
            heroDM.currentBattery = gameStory.coreData.currentBattery;

            enemyAISampleA.enemyDM = enemyDM;
            enemyAISampleA.isActive = true;
            backgroundDM.masterCollection = masterCollection;
            backgroundDM.effectList = effectList;
        }


        /// <summary>
        /// The battery popup's result replaces the gun popup's when both may be shown, so the gun
        /// result is returned only when the battery popup is disabled.
        /// </summary>
        public bool popUps(SpriteDisplayDataManager spriteDM, GamePadControl myGamePad, GameStoryCollection gameStory)
        {
            bool result = true;
            if (gameStory.coreData.canDisplayBlaster)
                result = gunPopupDM.setDisplayGunPopup(myGamePad.shoulderPadLeft, spriteDM, backgroundDM.masterCollection,
                    gameStory.coreData.currentGunDmg, myGamePad.joyRightDirection, gameTime);

            // While the gun popup is open, its chosen damage is written back to the story data
            // each call and shown in text slot 50.
            if (gunPopupDM.displayed)
            {
                addSpriteText(50, 1, new Vector2(320, 437), "Damage = " + gunPopupDM.currentDamage.ToString() + " EU");
                gameStory.coreData.currentGunDmg = gunPopupDM.currentDamage;
                gameStory.coreData.adjustedGunEU();


            }
            if (gameStory.coreData.canDisplayBattery)
                result = batteryPopupDM.setDisplayBatteryPopup(myGamePad.shoulderPadRight, spriteDM, backgroundDM.masterCollection, 0, myGamePad.joyRightDirection, 
                    gameTime, gameStory.coreData);

            if (batteryPopupDM.displayed & heroStatus.isShieldDisplayOn)
            {
                addSpriteText(51, 1, new Vector2(815, 405), gameStory.coreData.currentBattery.getTotalEU().ToString() + " Total EU" );
                addSpriteText(52, 1, new Vector2(815, 425), gameStory.coreData.currentBattery.getChargesRemaining() + " charges" );
                heroDM.currentBattery = gameStory.coreData.currentBattery;
            }
            // Synced on every call, popup or not, so the hero always fires with the story's
            // current gun damage.
            heroDM.gunDamage = gameStory.coreData.currentGunDmg;
            return result;
        }



        /// <summary>
        /// Only popup examines with a non-empty first choice can give an item; the result is left
        /// in inventoryItem for examCurrentPosition to show.
        /// </summary>
        public void checkForNewInvetoryItem(GenericActionGameDisplay.Data.VariablesPerm myVariablePerm, SoundEffectsManager soundEM)
        {
            inventoryItem = "";
            if (currentExamineData.isPopUp)
                if (currentExamineData.ChoiceA != "")
                {
                    if (myVariablePerm.addInventoryItem(currentExamineData.ChoiceA))
                    {
                        soundEM.addSFX("alert_asterisk_3", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                        inventoryItem = currentExamineData.ChoiceA;
                    }
                    else
                        inventoryItem = "AlreadyIN";
                }

        }

        /// <summary>
        /// Relies on foundExploreSearchTarget, isExplore and currentExamineData from the last
        /// explore target update. It returns true only for examine targets, which open a popup or a
        /// choice window. Search targets remove their search id, apply any variable tied to them
        /// and switch to Searching, returning false.
        /// </summary>
        public bool examCurrentPosition(SpriteDisplayDataManager spriteDM,
            GamePadControl.direction joyLeftDirection, GamePadControl.direction joyRightDirection,
            GenericActionGameDisplay.Data.VariablesPerm myVariablePerm)
        {
            if (foundExploreSearchTarget)
            {
                if (isExplore)
                {
                    if (currentExamineData.isPopUp)
                    {
                        if (inventoryItem != "")
                        {
                            addSpriteTextExamineInventory(myVariablePerm.getInventoryAddText(inventoryItem));
                            // Picking up this specific item deactivates one background clip and
                            // changes another clip's exam id; the ids are fixed values.
                            if (inventoryItem == "OPP_KeyA")
                            {
                                backgroundDM.deActivateByClipId(505);
                                backgroundDM.changeExamId(506, 112);
                            }
                        }
                        else
                        {
                            if (currentExamineData.pu_clipName == "WarrenBook")
                            {
                                soundEM.addTrainingVoice("WarrenBookA");
                            }
                        }

                        displayExploreSearchWindow.setDisplayPopup(spriteDM, currentExamineData.pu_clipName,
                            currentExamineData.pu_textureName, currentExamineData.pu_origin, currentExamineData.pu_buttonPosition);
                    }
                    else if (currentExamineData.ChoiceA != "AUTO-GOTO")
                    {
                        displayExploreSearchWindow.setDisplayExamine(spriteDM, currentExamineData, backgroundDM.masterCollection, joyLeftDirection,
                            joyRightDirection, gameTime);
                        addSpriteTextExamine();
                    }
                    return true;
                }
                else
                {
                    // When the background returns no variable, one fixed exam id still yields a
                    // fixed variable name.
                    string variable = backgroundDM.removeExamSearchId(currentExamId);
                    if (variable == "")
                    {
                        if (currentExamId == 112) variable = "TransferUpgradeA";
                    }
                    if (variable != "")
                    {
                        myVariablePerm.addVariable(variable);
                        backgroundDM.deActivateByVariable(variable);
                    }


                    gameMainState = gameMainStateEnum.Searching;
                }
            }
            return false;
        }
        

        /// <summary>
        /// Runs in two phases. While there are no results, it waits for the search animation and
        /// then asks for results, with a random range of 3 from the hero manager. A miss (-1) adds
        /// a "Nothing was found" entry so the next call shows it. After that it shows the current
        /// result and, on A, discards it.
        /// </summary>
        public void UIDisplaySearching(SpriteDisplayDataManager spriteDM, CoreSaveData coreSaveData, bool buttonAPressed, SpriteFont font2,
            SoundEffectsManager soundEM, SpriteRectableDisplayManager spriteRDM)
        {
            if (searchData.results.Count() == 0)
            {
                if (targetDM.doSearch(spriteDM))
                {
                    searchType = searchData.addResults(currentExamId, coreSaveData, backgroundDM.masterCollection, heroDM.getRandomRange(3));
                    if (searchType != -1)
                    {
                        soundEM.addSFX("ArcadeAction5", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                        // Each search type plays its own cue on top of the general one; types
                        // outside 1 to 4 play only the general cue.
                        switch (searchType)
                        {
                            case 1:
                                soundEM.addSFX("Arcade Beep 03", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                                break;
                            case 2:
                                soundEM.addSFX("UIerror4", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                                break;
                            case 3:
                                soundEM.addSFX("Build It Up", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                                break;
                            case 4:
                                soundEM.addSFX("ArcadeAction5", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                                break;
                        }

                    }
                    else
                    {
                        soundEM.addSFX("UIerror4", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                        SearchResultData.Data search = new SearchResultData.Data();
                        search.refId = -1;
                        search.headerTxt = "Searching....";
                        search.detailTxt = "Nothing was found";
                        searchData.results.Add(search);
                    }
                }
            }
            else
            {
                // The data fragment count for this exam id picks the follow-up screen after the
                // player confirms.
                resultCount = coreSaveData.getDataFragCount(currentExamId);
                addSpriteTextSearchResult(searchData.currentResult(), font2);
                displayExploreSearchWindow.setDisplaySearchResults(spriteDM, backgroundDM.masterCollection, searchData.currentResult());
                if (buttonAPressed)
                {
                    // Saved first because removeExamIdForSelected rewrites currentExamId through
                    // the enemy hit tests.
                    int testExamId = currentExamId;
                    removeExamIdForSelected(currentTarget, false, spriteRDM);
                    searchData.clearCurrentResult();
                    // Returns to Explore only when no results are left, but a count of 3 or 5 then
                    // overrides this with the data fragment screen (given the exam id) or the data
                    // display screen (given the data ref id).
                    if (searchData.results.Count == 0) gameMainState = gameMainStateEnum.Explore;
                    if (resultCount == 3)
                    {
                        gameMainState = gameMainStateEnum.GotoDataFragment;
                        examIdForDataFragDM = testExamId;

                    }
                    else if (resultCount == 5)
                    {
                        gameMainState = gameMainStateEnum.GotoDataDisplay;
                        examIdForDataFragDM = coreSaveData.getDataRefIdByExamId(testExamId);
                    }
                    else
                        if (testExamId == 107)
                        {
                            BatteryData hold = new BatteryData();
                            hold.addBattery(2, "Adams/42", 1000, 20, 0.5m, 0.25m, 1);
                            coreSaveData.addBatteryToInventory(hold);
                        }
                }
            }

        }

        /// <summary>
        /// Drains the energy the dial puzzle reports each call. When the battery cannot cover it, a
        /// charge is added at once before the energy is taken, with a sound cue. Once the puzzle
        /// reports a story id other than -1, shield charging is enabled, a charge is added, up to
        /// two transition videos are queued and the state moves to Video with that level pending.
        /// </summary>
        public void UIPowerFix(SpriteDisplayDataManager spriteDM, GamePadControl myGamePad, GameStoryCollection gameStory,
            SoundEffectsManager soundEM)
        {
            addSpriteTextPowerFix();
            int shieldUse = displayExploreSearchWindow.setDisplayPower(spriteDM, currentPowerDataList, backgroundDM.masterCollection, myGamePad,
                gameTime, soundEM);
            if (heroDM.currentBattery.hasJuice(shieldUse))
            {
                heroDM.currentBattery.addEnergy(shieldUse);
            }
            else
            {
                soundEM.addSFX("ShieldPowerUp", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                heroDM.currentBattery.addChargeInstant();
                heroDM.currentBattery.addEnergy(shieldUse);
            }

            int nextGameStoryId = displayExploreSearchWindow.isPowerComplete();
            if (nextGameStoryId != -1)
            {
                heroDM.heroStatus.canChargeShield = true;
                heroDM.currentBattery.addCharge();
                int videoClipRef = displayExploreSearchWindow.getVideoTransitionA();
                if (videoClipRef != -1) addVideo(videoClipRef);
                videoClipRef = displayExploreSearchWindow.getVideoTransitionB();
                if (videoClipRef != -1) addVideo(videoClipRef);
                gameStory.pendingLoadLevel = nextGameStoryId;
                gameMainState = gameMainStateEnum.Video;
            }
        }

        /// <summary>
        /// True only when the first choice is the AUTO-GOTO marker and its type is a jump to a
        /// story id.
        /// </summary>
        public bool checkForAutoGoExam()
        {
            if (currentExamineData.ChoiceA == "AUTO-GOTO" & currentExamineData.choiceTypeA == ExamineData.choiceType.GotoStoryId)
                return true;
            else return false;
        }

        /// <summary>
        /// Applies the choice the player picked in the examine window, where any letter other than
        /// A or B is treated as C, and returns non-zero only when a story is loaded at once.
        /// previousGameMainState is set to Explore for every choice, and the window is reset at the
        /// end.
        /// </summary>
        public int proccessUIInput(GameStoryCollection gameStory, GenericActionGameDisplay.Data.VariablesPerm myVariablesPerm)
        {
            int hold = 0;

            string letter = displayExploreSearchWindow.getCurrentChoice();
            ExamineData.choiceType type = getUIChoiceType(letter);
            int choiceId = getUIChoiceId(letter);
            previousGameMainState = gameMainStateEnum.Explore;
            switch (type)
            {
                case ExamineData.choiceType.Exit:
                    gameMainState = gameMainStateEnum.Explore;
                    break;
                case ExamineData.choiceType.GotoStoryId:
                    addVideo(letter);
                    // A non-empty queue, including videos queued earlier, defers the story load
                    // until after playback by setting pendingLoadLevel and switching to Video.
                    if (myVideoList.Count > 0)
                    {
                        gameStory.pendingLoadLevel = choiceId;
                        gameMainState = gameMainStateEnum.Video;
                    }
                    else
                    {
                        string newLoop = "";
                        hold = gameStory.loadStory(choiceId, this, myVariablesPerm, out newLoop);
                    }
                    break;
                case ExamineData.choiceType.PlayClip:
                    gameStory.startVideo(choiceId, this, true, false);
                    // The choice's variables wait in the post-video list until
                    // addPendingVariablesVideo runs.
                    addPostVideoVariablesByTypePending(letter);
                    break;
                case ExamineData.choiceType.FireGun:
                    fireGun(choiceId);
                    addPostFireVariablesByTypePending(letter);
                    break;
                case ExamineData.choiceType.PowerUI:
                    // The choice's first id selects the power puzzle pieces, and its second id is
                    // passed when the power-fix session starts.
                    getCurrentPowerData(choiceId);
                    gameStory.startPowerFixSession(getUIChoice2Id(letter), this);
                    break;
                default:
                    break;

            }
            displayExploreSearchWindow.rest();
            return hold;
        }
        /// <summary>
        /// Queues the videos referenced by the choice's second and third ids. An id of -1 is
        /// skipped, and so is a looked-up video whose videoId is -1.
        /// </summary>
        void addVideo(string choice)
        {
            int hold = getUIChoice2Id(choice);
            VideoData hold2;
            if (hold != -1)
            {
                hold2 = backgroundDM.masterCollection.getVideoByRef(hold);
                if (hold2.videoId != -1) myVideoList.Add(hold2);
            }
            hold = getUIChoice3Id(choice);
            if (hold != -1)
            {
                hold2 = backgroundDM.masterCollection.getVideoByRef(hold);
                if (hold2.videoId != -1) myVideoList.Add(hold2);
            }

        }
        /// <summary>
        /// The exam id is not used; the state switches to ExploreAction and the hero fires in
        /// explore mode.
        /// </summary>
        void fireGun(int examId)
        {
            gameMainState = gameMainStateEnum.ExploreAction;
            heroDM.fireGunExplore();
        }
        /// <summary>
        /// Any letter other than "A" or "B", including an empty string, selects choice C; the three
        /// id getters below use the same mapping.
        /// </summary>
        ExamineData.choiceType getUIChoiceType(string letter)
        {
            switch (letter)
            {
                case "A":
                    return currentExamineData.choiceTypeA;
                case "B":
                    return currentExamineData.choiceTypeB;
                default:
                    return currentExamineData.choiceTypeC;

            }
        }

        /// <summary>
        /// Rebuilds the list with every power item whose instanceId matches, calling reset on each
        /// before it is added; no match leaves the list empty.
        /// </summary>
        void getCurrentPowerData(int id)
        {
            currentPowerDataList.Clear();
            foreach (PowerData item in backgroundDM.masterCollection.powerDataList)
            {
                if (id == item.instanceId)
                {
                    item.reset();
                    currentPowerDataList.Add(item);
                }

            }
        }

        int getUIChoiceId(string letter)
        {
            switch (letter)
            {
                case "A":
                    return currentExamineData.choiceAId;
                case "B":
                    return currentExamineData.choiceBId;
                default:
                    return currentExamineData.choiceCId;

            }
        }

        int getUIChoice2Id(string letter)
        {
            switch (letter)
            {
                case "A":
                    return currentExamineData.choiceA2Id;
                case "B":
                    return currentExamineData.choiceB2Id;
                default:
                    return currentExamineData.choiceC2Id;

            }
        }

        int getUIChoice3Id(string letter)
        {
            switch (letter)
            {
                case "A":
                    return currentExamineData.choiceA3Id;
                case "B":
                    return currentExamineData.choiceB3Id;
                default:
                    return currentExamineData.choiceC3Id;

            }
        }

        /// <summary>
        /// Copies the picked choice's variable list into the post-video queue; duplicates are
        /// allowed here and removed when the queue is applied.
        /// </summary>
        void addPostVideoVariablesByTypePending(string letter)
        {
            switch (letter)
            {
                case "A":
                    foreach (string item in currentExamineData.setVariableA)
                    {
                        pendingVariablesPostVideo.Add(item);
                    }
                    break;
                case "B":
                    foreach (string item in currentExamineData.setVariableB)
                    {
                        pendingVariablesPostVideo.Add(item);
                    }
                    break;
                default:
                    foreach (string item in currentExamineData.setVariableC)
                    {
                        pendingVariablesPostVideo.Add(item);
                    }
                    break;

            }
        }

        /// <summary>
        /// Same mapping as the post-video queue, but these variables wait for
        /// addPendingVariablesFire.
        /// </summary>
        void addPostFireVariablesByTypePending(string letter)
        {
            switch (letter)
            {
                case "A":
                    foreach (string item in currentExamineData.setVariableA)
                    {
                        fireGunVariables.Add(item);
                    }
                    break;
                case "B":
                    foreach (string item in currentExamineData.setVariableB)
                    {
                        fireGunVariables.Add(item);
                    }
                    break;
                default:
                    foreach (string item in currentExamineData.setVariableC)
                    {
                        fireGunVariables.Add(item);
                    }
                    break;

            }

        }
        /// <summary>
        /// A linear, case-sensitive scan; a name already present is not added again.
        /// </summary>
        void addUniqueVariable(string var)
        {
            bool foundVar = false;
            foreach (string item in variables)
                if (item == var)
                {
                    foundVar = true;
                    break;
                }
            if (!foundVar) variables.Add(var);


        }

        /// <summary>
        /// Applies the queue and empties it, so calling it twice adds nothing the second time;
        /// repeated names inside the queue end up once in variables.
        /// </summary>
        public void addPendingVariablesVideo()
        {
            foreach (string item in pendingVariablesPostVideo)
            {
                addUniqueVariable(item);
            }
            pendingVariablesPostVideo.Clear();
        }

        public void addPendingVariablesFire()
        {
            foreach (string item in fireGunVariables)
            {
                addUniqueVariable(item);
            }
            fireGunVariables.Clear();
        }

        /// <summary>
        /// Slots 10 and 11 show the label and the number of battery charges left.
        /// </summary>
        public void addSpriteTextShieldHP(SpriteFont font)
        {
            addSpriteText(10, 2, new Vector2(177 + 2.5f, 535 + 23), "Charges:");
            addSpriteText(11, 2, new Vector2(200 + 1.5f, 557 + 23), heroDM.currentBattery.getChargesRemaining().ToString());
        }

        /// <summary>
        /// Each result type draws into its own slots (frag 20 to 22, data 23 to 25, none 26 to 28),
        /// and a type outside these three draws nothing. Detail lines are centred on x = 644 by
        /// subtracting half the measured width, so a 100-pixel line starts at 594. A null detail
        /// string leaves its slot as it was.
        /// </summary>
        public void addSpriteTextSearchResult(SearchResultData.Data data, SpriteFont font)
        {
            Vector2 Lengths;
            if (data.type == SearchResultData.Data.SearchType.frag)
            {
                addSpriteText(20, 0, new Vector2(430, 200 + 21), data.headerTxt);
                Lengths = Vector2.Zero;
                if (data.detailTxt != null)
                {
                    Lengths = font.MeasureString(data.detailTxt) / 2;
                    addSpriteText(21, 1, new Vector2(644 - Lengths.X, 373 + 22), data.detailTxt);
                }
                if (data.detailTxt2 != null)
                {
                    Lengths = font.MeasureString(data.detailTxt2) / 2;
                    addSpriteText(22, 1, new Vector2(644 - Lengths.X, 404 + 21), data.detailTxt2);
                }
            }
            else if (data.type == SearchResultData.Data.SearchType.data)
            {
                addSpriteText(23, 0, new Vector2(430, 200 + 21), data.headerTxt);
                Lengths = Vector2.Zero;
                if (data.detailTxt != null)
                {
                    Lengths = font.MeasureString(data.detailTxt) / 2;
                    addSpriteText(24, 1, new Vector2(644 - Lengths.X, 373 + 22), data.detailTxt);
                }
                if (data.detailTxt2 != null)
                {
                    Lengths = font.MeasureString(data.detailTxt2) / 2;
                    addSpriteText(25, 1, new Vector2(644 - Lengths.X, 404 + 21), data.detailTxt2);
                }
            }
            else if (data.type == SearchResultData.Data.SearchType.none)
            {
                addSpriteText(26, 1, new Vector2(430, 200 + 21), data.headerTxt);
                Lengths = Vector2.Zero;
                if (data.detailTxt != null)
                {
                    Lengths = font.MeasureString(data.detailTxt) / 2;
                    addSpriteText(27, 1, new Vector2(644 - Lengths.X, 373 + 22), data.detailTxt);
                }
                if (data.detailTxt2 != null)
                {
                    Lengths = font.MeasureString(data.detailTxt2) / 2;
                    addSpriteText(28, 1, new Vector2(644 - Lengths.X, 404 + 21), data.detailTxt2);
                }
            }
        }

        /// <summary>
        /// Slots 40 to 42 are refreshed only while the power window reports its video as stopped.
        /// </summary>
        public void addSpriteTextPowerFix()
        {
            if (displayExploreSearchWindow.isVideoStopped)
            {
                addSpriteText(40, 0, new Vector2(230, 400), "(Use your right and left triggers to rotate the three dials.");
                addSpriteText(41, 0, new Vector2(230, 425), "To power up the elevator, all three must be glowing.");
                addSpriteText(42, 0, new Vector2(230, 450), "* Warning - this uses a lot of your power.)");
            }
        }

        /// <summary>
        /// Slots 1 to 5 hold the header, the three choices and the body. The body is wrapped to 200
        /// pixels with myFontWrap, which must be assigned before this runs.
        /// </summary>
        public void addSpriteTextExamine()
        {
            addSpriteText(1, 0, new Vector2(430, 207), currentExamineData.headerText);

            addSpriteText(2, 2, new Vector2(455, 256), currentExamineData.ChoiceA);
            addSpriteText(3, 2, new Vector2(455, 283), currentExamineData.ChoiceB);
            addSpriteText(4, 2, new Vector2(455, 310), currentExamineData.ChoiceC);
            addSpriteText(5, 1, new Vector2(650, 250), parseText(currentExamineData.bodyText, myFontWrap, 200));
        }
        public void addSpriteTextExamineInventory(String displayText)
        {
            addSpriteText(6, 1, new Vector2(400, 70), displayText);
        }

        /// <summary>
        /// damage starts at amount 0 and is replaced only when the AI runs, so nothing is queued
        /// while the AI is inactive. Finishing all waves while in Action ends action mode and
        /// switches to Explore.
        /// </summary>
        public void updateEnemy(SpriteDisplayDataManager spriteDM)
        {
            damageData damage = new damageData();
            if (enemyAISampleA.isActive)
                enemyAISampleA.updateEnemyActions(spriteDM, gameTime, heroStatus, out damage, soundEM);
            if (enemyAISampleA.finishedWaves & gameMainState == gameMainStateEnum.Action)
            {
                isActionMode = false;
                gameMainState = gameMainStateEnum.Explore;
            }
            if (damage.amount != 0) heroDM.damagePendingList.Add(damage);

        }

        /// <summary>
        /// Greedy word wrap on single spaces: a new line starts before a word when the current line
        /// plus that word is wider than width. Words are never split, so one word wider than width
        /// still exceeds it, and each line keeps a trailing space.
        /// </summary>
        private string parseText(string text, SpriteFont myFont, int width)
        {
            string line = string.Empty;
            string returnString = string.Empty;
            string[] wordArray;
            wordArray = text.Split(' ');
            foreach (string word in wordArray)
            {
                if (myFont.MeasureString(line + word).Length() > width)
                {
                    returnString = returnString + line + '\n';
                    line = string.Empty;
                }

                line = line + word + ' ';
            }

            return returnString + line;
        }



    }
}
