/*
 * Runs one robot in a training tutorial. changeStateRobotA takes the frame's GameTime and hands
 * off by trainingId to a room-A or room-B routine. Each routine first applies queued damage and
 * settles the shot fired on the previous call. It then steps the tutorial script, or the death
 * sequence, and advances the one-off effect overlays before animating and drawing the robot
 * itself. addInstance must run before any frame call, because it fills the state table and sets
 * the ids and starting state those routines read. Public fields such as pendingDamage,
 * targetPosition, powerHit and heroDamage carry values in and out, and HeroStatusData flags unlock
 * the hero's controls step by step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GenericActionGameDisplay.Data;
using Microsoft.Xna.Framework;


namespace GenericActionGameDisplay
{
    public class EnemyDisplayTrainingRobot
    {

        /// <summary>
        /// Amount added to heroDamage.amount when a shot connects. Inside addDamage, the parameter
        /// of the same name hides this constant.
        /// </summary>
        private const int damage = 20;
        private const int bigShot = 150;

        /// <summary>
        /// Tutorial steps used while goal is TrainingWait. Room A walks Moves, CoverFire,
        /// TurnOnShield, then AddRobot. Room B goes straight from Moves to AddRobot.
        /// </summary>
        public enum robotStates
        {
            Moves,
            CoverFire,
            TurnOnShield,
            AddRobot
        }

        public int instanceId = 0;
        public Vector2 basePosition = Vector2.Zero;
        public float depthOffset = 0.0f;
        public float baseDepthOffset = 0.2f;
        public float deadDepthOffset = 0.2f;
        public bool isOn = false;
        public bool isAlive = true;

        /// <summary>
        /// addDamage drains shield before health, and any overflow below zero is taken from health.
        /// In room B, instance 0 sets shield to 1000 on its first frame, and the power shutdown
        /// sequence sets it back to 0.
        /// </summary>
        public int shield = 0;
        public int health = 0;
        /// <summary>
        /// checkForFire reads these. currentPauseCount counts calls in which the hero changed
        /// action or position, and pauseMax is the count at which that path fires.
        /// </summary>
        public int pauseMax = 3;
        public int currentPauseCount = 0;

        private bool isDizzy = false;
        public int examId = -1;
        /// <summary>
        /// addInstance replaces this instance with the Random it is given, so every robot built
        /// that way shares one generator.
        /// </summary>
        public System.Random myRandom = new System.Random();
        public EnemyDataManger.goalEnum goal = EnemyDataManger.goalEnum.StandFight;
        public EnemyDisplayManagerBase.positionEnum positionType = EnemyDisplayManagerBase.positionEnum.BG;
        /// <summary>
        /// Chosen as the robot's state on the first call made while it is alive.
        /// </summary>
        public int startingStateId = 1;
        /// <summary>
        /// 1 selects the room-A routine and 2 the room-B routine. With any other value,
        /// changeStateRobotA does nothing.
        /// </summary>
        private int trainingId = 1;

        /// <summary>
        /// Arming happens in two steps. isActivatingGun is set when the robot switches to state 6.
        /// isGunActivated follows on a later call, once state 6 reaches frame 10. Only an activated
        /// gun can fire.
        /// </summary>
        private bool isGunActivated = false;
        private bool isActivatingGun = false;
        /// <summary>
        /// Set on the call that launches a shot and settled at the top of the next call. The hit
        /// test therefore uses where the hero is one call after the blast appears.
        /// </summary>
        private bool isShotFired = false;
        /// <summary>
        /// Room B stores the lane of the last shot here, so the next call hurts the hero only if he
        /// is still in that same lane. It stays -1 until the first shot.
        /// </summary>
        private int firedBlastStateId=-1;

        /// <summary>
        /// Action and position seen on the previous checkForFire call. That call overwrites both
        /// every time.
        /// </summary>
        private HeroStatusData.currentAction heroLastAction = HeroStatusData.currentAction.Hiding;
        private Vector2 heroLastPosition = new Vector2();

        public List<string> variable = new List<string>();
        /// <summary>
        /// On the first alive call, the routine selects startingStateId. Room A also hides the HP
        /// and shield displays and locks fire, cover and shield charging; later tutorial steps turn
        /// them back on.
        /// </summary>
        private bool firstTime = true;

        public Vector2 moveToLocation = Vector2.Zero;

        /// <summary>
        /// Damage this robot has dealt to the hero. It only ever grows here; nothing in this class
        /// resets it.
        /// </summary>
        public CurrentDisplayManagers.damageData heroDamage = new CurrentDisplayManagers.damageData();
        private int pendingCoverDamage = 0;
        /// <summary>
        /// changeStateDetails sets this when the current state hands over to a different next
        /// state. A later call outside TrainingWait consumes it.
        /// </summary>
        public bool flagForStateChange = false;
        public bool hasBeenShot = false;
        /// <summary>
        /// Damage queued from outside. The next routine call applies it once and zeroes it.
        /// targetPosition is the point tested against the current state's hit rectangles.
        /// </summary>
        public int pendingDamage = 0;
        public Vector2 targetPosition = Vector2.Zero;

        /// <summary>
        /// Each progress field adds elapsed milliseconds divided by its span on every counted call,
        /// so 1.0 means the span has passed. addStates sets fireGun to 2000 plus the random offset.
        /// With an offset of 300 that is 2300 ms, which at 16 ms per call is about 144 calls.
        /// </summary>
        public TimeSpan fireGun = TimeSpan.FromMilliseconds(2000);
        private double fireGunProgress = 0.0;

        public TimeSpan specialEffectSpan = TimeSpan.FromMilliseconds(2000);
        private double specialEffectProgress = 0.0;

        /// <summary>
        /// In room B, instance 0 tries to play the next hint voice each time this 12000 ms span
        /// runs out.
        /// </summary>
        public TimeSpan failedSpan = TimeSpan.FromMilliseconds(12000);
        private double failedProgress = 0.0;

        private TimeSpan shieldRecharge = TimeSpan.FromMilliseconds(6400);
        private double shieldReChargeProgress = 0.0;


        /// <summary>
        /// Holds this robot's state table, its current state, and the list of independent effect
        /// overlays that play alongside it.
        /// </summary>
        public EnemyDisplayManagerBase EDMBase = new EnemyDisplayManagerBase();
        public robotStates currentRobotState = robotStates.Moves;

        /// <summary>
        /// hasMoved is set once the hero moves while no training voice is playing. It lets the
        /// room-A Moves step advance.
        /// </summary>
        private bool hasMoved = false;
        private bool hasDucked = false;
        private bool hasCover = false;

        /// <summary>
        /// One-shot guards. Each marks a voice line or script step as already done, so it never
        /// repeats.
        /// </summary>
        bool finishedAudio = false;
        bool playVoiceMove1 = false;
        bool playVoiceCrate1 = false;
        bool playVoiceCrate2 = false;
        bool playVoiceCrate3 = false;
        bool playVoiceShield1 = false;
        bool playVoiceShield2 = false;
        bool playVoiceExplore1 = false;
        bool playVoiceExplore2 = false;
        bool playVoiceRobot1 = false;
        bool playVoiceRobot2 = false;
        bool playRobot31 = false;
        bool playRobot32 = false;
        bool playRobot33 = false;
        /// <summary>
        /// Until the AddRobot step sets this, hits go to addDamageMetalSheet, which shows the
        /// effects but leaves shield and health unchanged.
        /// </summary>
        bool allowDamage = false;
        /// <summary>
        /// Makes powerHit start the shutdown sequence only once.
        /// </summary>
        bool startPowerDown = false;

        /// <summary>
        /// Each spark in the room-B shutdown sequence fires at most once.
        /// </summary>
        bool sparkA = false;
        bool sparkB = false;
        bool sparkC = false;

        /// <summary>
        /// The three room-B hint voices, played in order, at most one per lapse of failedSpan.
        /// </summary>
        bool failedToShootA = false;
        bool failedToShootB = false;
        bool failedToShootC = false;

        /// <summary>
        /// Used by the room-A CoverFire step. It is seeded with 1280 when the crate voice starts,
        /// so the first check needs x above 1300. After that it tracks the hero's x on each call. A
        /// move from 600 to 625 between calls exceeds the 20-unit step and marks the crate hints as
        /// done.
        /// </summary>
        float lastXPosition = 0;
        /// <summary>
        /// Public inputs. In room B, a powerHit on instance 0 during AddRobot starts the power
        /// shutdown.
        /// </summary>
        public bool powerHit = false;
        public bool cordHit = false;
        /// <summary>
        /// The shutdown steps only advance while this is false.
        /// </summary>
        bool powerDown = false;

        /// <summary>
        /// True while the room-B spark-and-shutdown sequence is running. It keeps running even if
        /// the robot dies.
        /// </summary>
        bool powerShutdownSequenceA = false;

        /// <summary>
        /// Copies the placement and stats, then builds the state table. instanceId is assigned
        /// before addStates, because addStates picks its rows by instanceId.
        /// EDMBase.masterCollection is also set before addStates creates any rows.
        /// </summary>
        public void addInstance(int id, Vector2 position, float depth, int shieldHP, int HP, int examineId, float baseDepth, float deadOffset, int startId, DisplayDataMasterCollection masterCollection,int randomStartOffset, CurrentDisplayManagers currentDM, Random random, int currentTrainingID)
        {

            instanceId = id;
            basePosition = position;
            depthOffset = depth;
            shield = shieldHP;
            health = HP;
            examId = examineId;
            baseDepthOffset = baseDepth;
            deadDepthOffset = deadOffset;
            EDMBase.masterCollection = masterCollection;
            // Besides building the rows, this sets fireGun from randomStartOffset, so robots built
            // with different offsets run on different timers.
            addStates(randomStartOffset);
            myRandom = random;
            startingStateId = startId;
            trainingId = currentTrainingID;
        }

        /// <summary>
        /// Read-and-clear. A second call before pendingCoverDamage is written again returns 0.
        /// </summary>
        public int getPendingCoverDamage()
        {
            int tempValue = pendingCoverDamage;
            pendingCoverDamage = 0;
            return tempValue;
        }


        /// <summary>
        /// Builds this robot's state table. Instances 0, 1 and 2 each get their own rows for states
        /// 1 to 6; any other id gets only the shared rows below. The shared rows hold the effect
        /// states the robot plays: 31, 32, 33, 34 and 35, and the blast states 40 to 46.
        /// </summary>
        public void addStates(int randomNumber)
        {
            // Rows are appended to EDMBase.stateData in place. A second call would add the same
            // rows again rather than replace them.
            List<EnemyStateData> stateData = EDMBase.stateData;
            EnemyStateData.targetRectangles rects = new EnemyStateData.targetRectangles();
            EnemyStateData addState = new EnemyStateData();

            if (instanceId == 0)
            {
                // Across the three instance blocks, only the first argument differs, and the
                // remaining arguments repeat row for row. A change to one instance's row must
                // therefore be copied to the matching rows of the other two blocks.
                addState = EDMBase.addEnemyStateData(100, 1, 1, 3, -1, -1, -1, false, 0, 0, false);
                stateData.Add(addState);

                addState = new EnemyStateData();
                addState = EDMBase.addEnemyStateData(101, 2, 2, 3, -1, -1, 4, false, 0, 10 ,false);
                stateData.Add(addState);

                addState = new EnemyStateData();
                addState = EDMBase.addEnemyStateData(101, 3, 3, 3, -1, -1, 4, false, 10, 14,false);
                stateData.Add(addState);

                addState = new EnemyStateData();
                addState = EDMBase.addEnemyStateData(101, 4, 6, 3, -1, -1, 4, false, 10, 11,false);
                stateData.Add(addState);

                addState = new EnemyStateData();
                addState = EDMBase.addEnemyStateData(101, 5, 5, 3, -1, -1, 4, false, 11, 10,false);
                stateData.Add(addState);

                addState = new EnemyStateData();
                addState = EDMBase.addEnemyStateData(105, 6, -1, 3, -1, -1, 4, false, 0, 10,false);
                stateData.Add(addState);

            }
            else if (instanceId == 1)
            {
                addState = EDMBase.addEnemyStateData(102, 1, 1, 3, -1, -1, -1, false, 0, 0,false);
                stateData.Add(addState);

                addState = new EnemyStateData();
                addState = EDMBase.addEnemyStateData(103, 2, 2, 3, -1, -1, 4, false, 0, 10,false);
                stateData.Add(addState);

                addState = new EnemyStateData();
                addState = EDMBase.addEnemyStateData(103, 3, 3, 3, -1, -1, 4, false, 10, 14,false);
                stateData.Add(addState);

                addState = new EnemyStateData();
                addState = EDMBase.addEnemyStateData(103, 4, 6, 3, -1, -1, 4, false, 10, 11,false);
                stateData.Add(addState);

                addState = new EnemyStateData();
                addState = EDMBase.addEnemyStateData(103, 5, 5, 3, -1, -1, 4, false, 11, 10,false );
                stateData.Add(addState);

                addState = new EnemyStateData();
                addState = EDMBase.addEnemyStateData(107, 6, -1, 3,  -1, -1, 4, false, 0, 10,false);
                stateData.Add(addState);
            }
            else if (instanceId == 2)
            {
                addState = EDMBase.addEnemyStateData(104, 1, 1, 3, -1, -1, -1, false, 0, 0,false);
                stateData.Add(addState);

                addState = new EnemyStateData();
                addState = EDMBase.addEnemyStateData(108, 2, 2, 3, -1, -1, 4, false, 0, 10,false);
                stateData.Add(addState);

                addState = new EnemyStateData();
                addState = EDMBase.addEnemyStateData(108, 3, 3, 3, -1, -1, 4, false, 10, 14,false);
                stateData.Add(addState);

                addState = new EnemyStateData();
                addState = EDMBase.addEnemyStateData(108, 4, 6, 3, -1, -1, 4, false, 10, 11,false);
                stateData.Add(addState);

                addState = new EnemyStateData();
                addState = EDMBase.addEnemyStateData(108, 5, 5, 3, -1, -1, 4, false, 11, 10,false);
                stateData.Add(addState);

                addState = new EnemyStateData();
                addState = EDMBase.addEnemyStateData(109, 6, -1, 3, -1, -1, 4, false, 0, 10,false);
                stateData.Add(addState);
            }

            // These shared states are the ids passed to selectCurrentStateDataIndependent: 31, 32,
            // 33, 34 and 35 for impact, explosion, muzzle flash, shield hit and shutdown, and 40 to
            // 46 for the blasts that canFireRoomB returns.
            addState = new EnemyStateData();
            addState = EDMBase.addEnemyStateData(106, 33, -1, -1, -1, -1, -1, false, 0, 0,false );
            stateData.Add(addState);

            addState = new EnemyStateData();
            addState = EDMBase.addEnemyStateData(131, 31, -1, -1, -1, -1, -1, false, 0, 15,false );
            stateData.Add(addState);

            addState = new EnemyStateData();
            addState = EDMBase.addEnemyStateData(132, 32, -1, -1, -1, -1, -1, false, 10, 23,false );
            stateData.Add(addState);

            addState = new EnemyStateData();
            addState = EDMBase.addEnemyStateData(133, 34, -1, -1, -1, -1, -1, false, 0, 4,false );
            stateData.Add(addState);

            addState = new EnemyStateData();
            addState = EDMBase.addEnemyStateData(134, 35, -1, -1, -1, -1, -1, false, 0, 4,false );
            stateData.Add(addState);



            addState = new EnemyStateData();
            addState = EDMBase.addEnemyStateData(140, 40, -1, -1, -1, -1, -1, false, 0, 2,false);
            stateData.Add(addState);

            addState = new EnemyStateData();
            addState = EDMBase.addEnemyStateData(141, 41, -1, -1, -1, -1, -1, false, 0, 2,false);
            stateData.Add(addState);

            addState = new EnemyStateData();
            addState = EDMBase.addEnemyStateData(142, 42, -1, -1, -1, -1, -1, false, 0, 2,false);
            stateData.Add(addState);

            addState = new EnemyStateData();
            addState = EDMBase.addEnemyStateData(143, 43, -1, -1, -1, -1, -1, false, 0, 2,false);
            stateData.Add(addState);

            addState = new EnemyStateData();
            addState = EDMBase.addEnemyStateData(144, 44, -1, -1, -1, -1, -1, false, 0, 2,false);
            stateData.Add(addState);

            addState = new EnemyStateData();
            addState = EDMBase.addEnemyStateData(145, 45, -1, -1, -1, -1, -1, false, 0, 2,false);
            stateData.Add(addState);

            addState = new EnemyStateData();
            addState = EDMBase.addEnemyStateData(146, 46, -1, -1, -1, -1, -1, false, 0, 2,false);
            stateData.Add(addState);
            // Example: with randomNumber 0, fireGun is 2000 ms. In room A that is the wait between
            // shots while armed. In room B it only times the Moves step: instance 0 leaves after
            // half of it (1000 ms) and instance 2 after all of it (2000 ms).
            fireGun = TimeSpan.FromMilliseconds(2000 + randomNumber);
        }

       
        /// <summary>
        /// Any trainingId other than 1 or 2 skips all updating, including drawing.
        /// </summary>
        public void changeStateRobotA(SpriteDisplayDataManager spriteDM, HeroStatusData heroStatus, GameTime gameTime, SoundEffectsManager soundEM)
        {

            if (trainingId == 1)
                changeStateRobotRoomA(spriteDM,heroStatus,gameTime,soundEM);
            else if (trainingId == 2)
                changeStateRobotRoomB(spriteDM,heroStatus,gameTime,soundEM);
        }
    
    
        /// <summary>
        /// Steps run in a fixed order: queued damage, the previous call's shot, script or death
        /// logic, overlays, then the robot's own animation and display. Moving the shot check after
        /// the script would test the hero against a shot launched on the same call.
        /// </summary>
        public void changeStateRobotRoomA(SpriteDisplayDataManager spriteDM, HeroStatusData heroStatus, GameTime gameTime, SoundEffectsManager soundEM)
        {

            // Before AddRobot enables real damage, only instance 0 shows hit effects, and hits on
            // other instances are discarded. The queue is zeroed either way.
            if (pendingDamage > 0)
            {
                if (allowDamage==true)
                    addDamage(pendingDamage, heroStatus);
                else
                {
                    if (instanceId ==0)
                        addDamageMetalSheet(pendingDamage, heroStatus);
                }

                pendingDamage = 0;
            }

            // In room A, the hero is hurt if he stands in any of this robot's lanes, not only the
            // lane the blast was aimed at.
            if (isShotFired == true)
            {
                isShotFired = false;

                if (canFireRoomB(heroStatus.currentPosition.X) != -1)
                {
                    heroDamage.amount += damage;
                    heroDamage.type = CurrentDisplayManagers.damageTypeEnum.Body;
                }

                soundEM.addSFX("ShieldPowerUp", SoundEffectsManager.soundData.soundEffectType.SFX, false);
            }


            if (isAlive == true)
            {
                // After this first call, later tutorial steps re-enable the controls locked here
                // one at a time.
                if (firstTime)
                {
                    EDMBase.selectCurrentStateData(startingStateId);
                    firstTime = false;

                    heroStatus.isHPDisplayOn = false;
                    heroStatus.isShieldDisplayOn = false;
                    heroStatus.canFire = false;
                    heroStatus.canTakeCover = false;
                    heroStatus.canChargeShield = false;

                }
                else if (goal == EnemyDataManger.goalEnum.TrainingWait)
                {
                    // Every step waits for trainingSoundPlaying to be empty, so voice lines never
                    // overlap and movement made during a voice line does not count.
                    switch (currentRobotState)
                    {
                        case robotStates.Moves:
                            if (!playVoiceMove1)
                            {
                                playVoiceMove1 = true;
                                soundEM.addSFX("ShieldPowerUp", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                                soundEM.addTrainingVoice("TrainingJoystick");
                            }

                            // Movement only counts while no voice is playing, so moving during the
                            // joystick instruction does not satisfy the step.
                            if (heroStatus.currectActionType == HeroStatusData.currentAction.Moving && heroStatus.trainingSoundPlaying == "")
                                hasMoved = true;

                            // Because this also requires silence, the step advances only after the
                            // joystick voice has finished.
                            if (hasMoved && heroStatus.trainingSoundPlaying == "")
                            {
                                currentRobotState = robotStates.CoverFire;
                                heroStatus.canTakeCover = true;

                            }
                            break;
                        case robotStates.CoverFire:
                            // The else-if chain runs at most one branch per call. Any branch that
                            // needs pendingCoverId == -1 is skipped once the hero has a cover, so
                            // taking cover after the crate voice jumps straight to the cover
                            // voice, even if playVoiceCrate2 never became true.
                            if (heroStatus.pendingCoverId == -1 && !playVoiceCrate1 && heroStatus.trainingSoundPlaying == "")
                            {
                                playVoiceCrate1 = true;
                                soundEM.addTrainingVoice("TrainingCrate");
                                lastXPosition = 1280.0f;

                            }
                            else if (!playVoiceCrate2 && heroStatus.trainingSoundPlaying == "" && heroStatus.pendingCoverId == -1)
                            {

                                // This compares two consecutive calls, not the total distance, so
                                // only a step of more than 20 units to the right in one call
                                // counts.
                                if (heroStatus.currentPosition.X > lastXPosition + 20.0f)
                                {
                                    playVoiceCrate1 = true;
                                    playVoiceCrate2 = true;
                                
                                }

                                lastXPosition = heroStatus.currentPosition.X;

                            }
                            else if (!playVoiceCrate3 && heroStatus.trainingSoundPlaying == "" && heroStatus.pendingCoverId != -1)
                            {
                                playVoiceCrate3 = true;
                                soundEM.addTrainingVoice("TrainingPressACover");
                                hasCover = true;

                                // Firing unlocks only once the hero is actually in cover.
                                heroStatus.canFire = true;


                            }
                            else if (playVoiceCrate3 == true && heroStatus.trainingSoundPlaying == "")
                            {
                                // Reached on the first silent call after the cover voice, that is,
                                // after it finishes.
                                currentRobotState = robotStates.TurnOnShield;
                                heroStatus.canChargeShield = true;
                                heroStatus.isShieldDisplayOn = true;
                            }

                            break;
                        case robotStates.TurnOnShield:
                            // First silent call: play the HP voice and show the HP display. The
                            // next silent call, after that voice ends, moves on to AddRobot.
                            if (!playVoiceShield1 && heroStatus.trainingSoundPlaying == "")
                            {
                                playVoiceShield1 = true;
                                soundEM.addTrainingVoice("TrainingTurningOnHP");
                                heroStatus.isHPDisplayOn = true;

                            }
                            else if (!playVoiceShield2 && heroStatus.trainingSoundPlaying == "")
                            {
                                playVoiceShield1 = true;
                                playVoiceShield2 = true;
                                currentRobotState = robotStates.AddRobot;
                            }
                            break;
                        case robotStates.AddRobot:
                            // First silent call in this step. It unlocks every control, switches
                            // to real damage, and puts the robot into state 2.
                            if (!playVoiceRobot1 && heroStatus.trainingSoundPlaying == "")
                            {
                                heroStatus.canTakeCover = true;
                                heroStatus.canFire = true;
                                heroStatus.canChargeShield = true;
                                allowDamage = true;
                                playVoiceRobot1 = true;
                                soundEM.addTrainingVoice("TrainingSImpleRobot");
                                soundEM.addSFX("DoorClosedBig", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                                EDMBase.selectCurrentStateData(2);
                            }
                            else if (!playVoiceRobot2 && heroStatus.trainingSoundPlaying == "")
                            {
                                playVoiceRobot2 = true;
                            }

                            if (isGunActivated == true)
                            {
                                // While armed, progress grows on every call whatever the hero
                                // does. A hero who was moving gets shot as soon as he stops in a
                                // lane, if 1.0 has already passed.
                                fireGunProgress += gameTime.ElapsedGameTime.Milliseconds / fireGun.TotalMilliseconds;

                                int fireState = canFireRoomB(heroStatus.currentPosition.X);

                                if (fireState != -1 && heroStatus.currectActionType != HeroStatusData.currentAction.Moving)
                                {

                                    if (fireGunProgress >= 1.0f && EDMBase.currentStateData.fireShotId != -1)
                                    {
                                        fireGunProgress = 0.0;

                                        soundEM.addSFX("LasetBShot", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                                        // The robot switches to its firing state and spawns the
                                        // muzzle flash and the lane's blast as overlays. Damage is
                                        // deferred to the next call through isShotFired.
                                        EDMBase.selectCurrentStateData(EDMBase.currentStateData.fireShotId);
                                        EDMBase.selectCurrentStateDataIndependent(33, new Vector2(167, 0), 0.01f, -1);
                                        EDMBase.selectCurrentStateDataIndependent(fireState, getBlastVector(fireState), 0.01f, -1);

                                        isShotFired = true;
                                    }
                                }

                            }
                            else
                            {

                                if (isActivatingGun == false)
                                {
                                    // Arming in room A uses the fixed range 500 to 650 for every
                                    // instance. It is exclusive at both ends, while canFireRoomB's
                                    // instance-0 lane includes them.
                                    if (heroStatus.currentPosition.X > 500 && heroStatus.currentPosition.X < 650 && heroStatus.currectActionType != HeroStatusData.currentAction.Moving)
                                    {
                                        isActivatingGun = true;
                                        EDMBase.selectCurrentStateData(6);
                                        soundEM.addSFX("ShieldPowerUp", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                                    }
                                }
                                else
                                {
                                    // State 6 has to play up to frame 10 before shots are
                                    // possible.
                                    if (isActivatingGun == true && EDMBase.currentStateData.currentFrame == 10)
                                        isGunActivated = true;
                                }
                            }

                            break;
                    }

                }
                else if (flagForStateChange == true)
                {

                    flagForStateChange = false;
                    // Outside TrainingWait, this moves one more step to the current state's next
                    // state, unless it points to itself.
                    if (EDMBase.currentStateData.stateId != EDMBase.currentStateData.nextStateId)
                        EDMBase.selectCurrentStateData(EDMBase.currentStateData.nextStateId);
                }


            }
            else if (isAlive == false)
            {

                // A dead robot is drawn at its dead depth offset.
                baseDepthOffset = deadDepthOffset;


                // Enters the death state and spawns the explosion overlay 32. It runs only while
                // the current state differs from its own death state and one exists.
                if (EDMBase.currentStateData.stateId != EDMBase.currentStateData.deathStateId && EDMBase.currentStateData.deathStateId != -1)
                {
                    EDMBase.selectCurrentStateData(EDMBase.currentStateData.deathStateId);
                    EDMBase.selectCurrentStateDataIndependent(32, new Vector2(506, 216.5f), 0.1f, -1);

                    soundEM.addSFX("ExplosionRobot", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                }

                else if (!playVoiceExplore1 && heroStatus.trainingSoundPlaying == "")
                {
                    playVoiceExplore1 = true;
                    soundEM.addTrainingVoice("TrainingGoodJobSearch");
                }
                else if (!playVoiceExplore2 && heroStatus.trainingSoundPlaying == "" && heroStatus.currectActionType == HeroStatusData.currentAction.Searching)
                {
                    playVoiceExplore2 = true;
                    soundEM.addTrainingVoice("TrainingInstructions");

                }

            }

            // Overlays with waitCounter above zero lose one count per call and are not drawn yet.
            // Removals are collected during the loop and applied afterwards, because removing from
            // a List inside its own foreach throws InvalidOperationException. The delete list is
            // then cleared so the same entries are not removed again.
            if (EDMBase.independentStateData.Count > 0)
            {

                foreach (EnemyDisplayManagerBase.EnemeyStateDataOverride over in EDMBase.independentStateData)
                {
                    if (over.stateData.waitCounter <= 0)
                    {
                        EDMBase.changeStateDetailsIndepent(over, gameTime);
                        EDMBase.setDisplayOverRide(spriteDM, over);


                    }
                    else
                    {
                        over.stateData.waitCounter--;
                    }

                }

                foreach (EnemyDisplayManagerBase.EnemeyStateDataOverride over in EDMBase.deleteIndependentStateData)
                    EDMBase.independentStateData.Remove(over);

                EDMBase.deleteIndependentStateData.Clear();
            }


            // Advancing the animation can select the next state right away and set
            // flagForStateChange, and the drawn frame comes from whatever state is current
            // afterwards.
            changeStateDetails(EDMBase.currentStateData, gameTime);
            EDMBase.addBaseData(instanceId, basePosition, depthOffset, baseDepthOffset, deadDepthOffset);
            EDMBase.setDisplay(spriteDM, EDMBase.currentStateData);

        }

    
        /// <summary>
        /// Follows the same order as room A, with these differences: all three instances show hit
        /// effects before damage is enabled, a shot hurts only in the lane it was fired at, Moves
        /// is timed per instance, firing is tied to frame 10 of state 6 rather than a timer, cover
        /// protects the hero, and instance 0 has a timed hint loop and a power shutdown sequence.
        /// </summary>
        public void changeStateRobotRoomB(SpriteDisplayDataManager spriteDM, HeroStatusData heroStatus,GameTime gameTime, SoundEffectsManager soundEM)
        {

            if (pendingDamage > 0)
            {
                if (allowDamage == true)
                    addDamage(pendingDamage, heroStatus);
                else
                {
                    // Before real damage is enabled, instances 0, 1 and 2 show the metal-sheet
                    // effects, and any other id discards the hit.
                    if (instanceId == 0 || instanceId == 1 || instanceId == 2)
                        addDamageMetalSheet(pendingDamage, heroStatus);
                }

                pendingDamage = 0;
            }

            if (isShotFired == true)
            {
                isShotFired = false;

                // Example: instance 0 fires into lane 40 (x 500 to 549). If the hero is at x 610
                // on the next call, canFireRoomB returns 41, and no damage is added.
                if (canFireRoomB(heroStatus.currentPosition.X) == firedBlastStateId)
                {
                    heroDamage.amount += damage;
                    heroDamage.type = CurrentDisplayManagers.damageTypeEnum.Body;
                }

                soundEM.addSFX("ShieldPowerUp", SoundEffectsManager.soundData.soundEffectType.SFX, false);
            }


            if (isAlive == true)
            {
                if (firstTime )
                {
                    EDMBase.selectCurrentStateData(startingStateId);
                    firstTime = false;

                    // Only instance 0 gets the 1000-point shield and the opening voice, and its
                    // hint timer restarts from zero.
                    if (playRobot31 == false && instanceId == 0)
                    {
                        shield = 1000;
                        playRobot31 = true;
                        soundEM.addTrainingVoice("TrainingRobotShieldB");
                        failedProgress = 0.0;
                    }


                }
                else if (goal == EnemyDataManger.goalEnum.TrainingWait)
                {
                    switch (currentRobotState)
                    {
                        case robotStates.Moves:

                            // The timers only advance while no voice is playing. Instance 1 moves
                            // on at once, instance 0 after half of fireGun, and instance 2 after
                            // all of it, which staggers when the robots become active.
                            if (heroStatus.trainingSoundPlaying == "")
                            {
                                if (instanceId == 1)
                                {
                                    currentRobotState = robotStates.AddRobot;
                                    heroStatus.canTakeCover = true;
                                }

                                else if (instanceId == 0)
                                {
                                    fireGunProgress += gameTime.ElapsedGameTime.Milliseconds / fireGun.TotalMilliseconds;
                                    if (fireGunProgress > 0.5)
                                    {
                                        fireGunProgress = 0.0;
                                        currentRobotState = robotStates.AddRobot;
                                        heroStatus.canTakeCover = true;
                                    }
                                }

                                else if (instanceId == 2)
                                {
                                    fireGunProgress += gameTime.ElapsedGameTime.Milliseconds / fireGun.TotalMilliseconds;
                                    if (fireGunProgress > 1.0)
                                    {
                                        fireGunProgress = 0.0;
                                        currentRobotState = robotStates.AddRobot;
                                        heroStatus.canTakeCover = true;
                                    }
                                }
                            }
                            
                            break;
                        case robotStates.AddRobot:
                            if (instanceId == 0)
                            {
                                // powerHit only starts the shutdown once. The sequence itself runs
                                // further down, after the alive/dead logic.
                                if (powerHit == true && startPowerDown == false)
                                {
                                    startPowerDown = true;
                                    powerShutdownSequenceA = true;
                                    specialEffectProgress = 0.0;


                                }

                                // When a lapse ends while a voice is playing, the timer has
                                // already been reset, so that lapse plays no hint and the next
                                // chance comes one full failedSpan later.
                                failedProgress += gameTime.ElapsedGameTime.Milliseconds / failedSpan.TotalMilliseconds;

                                if (failedProgress > 1.0)
                                {
                                    failedProgress = 0.0;
                                    if (failedToShootA == false && heroStatus.trainingSoundPlaying == "")
                                    {
                                        failedToShootA = true;
                                        soundEM.addTrainingVoice("TrainingRobotShieldA");


                                    }
                                    else if (failedToShootB == false && heroStatus.trainingSoundPlaying == "")
                                    {
                                        failedToShootB = true;
                                        soundEM.addTrainingVoice("TrainingRobotShieldC");


                                    }
                                    else if (failedToShootC == false && heroStatus.trainingSoundPlaying == "")
                                    {
                                        failedToShootC = true;
                                        soundEM.addTrainingVoice("TrainingRobotShieldD");


                                    }
                                }


                            }
                            // Unlike room A, no voice plays here. fireGunProgress is reset as the
                            // robot switches to state 2.
                            if (!playVoiceRobot1 && heroStatus.trainingSoundPlaying == "")
                            {
                                heroStatus.canTakeCover = true;
                                heroStatus.canFire = true;
                                heroStatus.canChargeShield = true;
                                allowDamage = true;
                                playVoiceRobot1 = true;

                                soundEM.addSFX("DoorClosedBig", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                                EDMBase.selectCurrentStateData(2);
                                fireGunProgress = 0.0;
                            }

                            if (isGunActivated == true)
                            {
                                int fireState = canFireRoomB(heroStatus.currentPosition.X);

                                // A hero in Cover is never fired at. fireGunProgress is reset here
                                // but not advanced; the animation frame alone sets the firing
                                // time.
                                if (fireState != -1 && heroStatus.currectActionType != HeroStatusData.currentAction.Cover)
                                {

                                    // Firing requires the robot to be in state 6 exactly at frame
                                    // 10, and that state must have a firing state.
                                    if (EDMBase.currentStateData.currentFrame == 10 && EDMBase.currentStateData.stateId == 6 && EDMBase.currentStateData.fireShotId != -1)
                                    {
                                        fireGunProgress = 0.0;

                                        soundEM.addSFX("LasetBShot", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                                        EDMBase.selectCurrentStateData(EDMBase.currentStateData.fireShotId);
                                        EDMBase.selectCurrentStateDataIndependent(33, getFlashPosition(instanceId), 0.01f, -1);
                                        EDMBase.selectCurrentStateDataIndependent(fireState, getBlastVector(fireState), 0.01f, -1);
                                        // The lane is recorded so the next call can check whether
                                        // the hero stayed in it.
                                        firedBlastStateId = fireState;

                                        isShotFired = true;
                                    }
                                }

                            }
                            else
                            {

                                // When these conditions fail while the gun is not yet activating,
                                // the else branch does nothing, because its own test requires
                                // isActivatingGun.
                                if (isActivatingGun == false && EDMBase.currentStateData.currentFrame == 10 && heroStatus.currectActionType != HeroStatusData.currentAction.Cover)
                                {
                                    if (canFireRoomB(heroStatus.currentPosition.X) != -1 && heroStatus.currectActionType != HeroStatusData.currentAction.Moving)
                                    {
                                        isActivatingGun = true;
                                        EDMBase.selectCurrentStateData(6);
                                        soundEM.addSFX("ShieldPowerUp", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                                    }
                                }
                                else
                                {
                                    if (isActivatingGun == true && EDMBase.currentStateData.currentFrame == 10)
                                        isGunActivated = true;
                                }
                            }

                            break;
                    }

                }
                else if (flagForStateChange == true)
                {

                    flagForStateChange = false;
                    // Outside TrainingWait, this moves one more step to the current state's next
                    // state, unless it points to itself.
                    if (EDMBase.currentStateData.stateId != EDMBase.currentStateData.nextStateId)
                        EDMBase.selectCurrentStateData(EDMBase.currentStateData.nextStateId);
                }


            }
            else if (isAlive == false)
            {

                baseDepthOffset = deadDepthOffset;


                if (EDMBase.currentStateData.stateId != EDMBase.currentStateData.deathStateId && EDMBase.currentStateData.deathStateId != -1)
                {
                    EDMBase.selectCurrentStateData(EDMBase.currentStateData.deathStateId);

                    // The explosion is placed per instance. Any other instance enters its death
                    // state with no explosion overlay.
                    if (instanceId == 0)
                        EDMBase.selectCurrentStateDataIndependent(32, new Vector2(506, 216.5f), 0.1f, -1);
                    else if (instanceId == 1)
                        EDMBase.selectCurrentStateDataIndependent(32, new Vector2(344.5f, 218.0f), 0.1f, -1);
                    else if (instanceId == 2)
                        EDMBase.selectCurrentStateDataIndependent(32, new Vector2(647.5f, 218.0f), 0.1f, -1);

                    soundEM.addSFX("ExplosionRobot", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                }

            }

            if (powerShutdownSequenceA == true)
            {
                if (powerDown == false)
                {
                    // With the 2000 ms span: sparks appear after more than 200, 600 and 1200 ms,
                    // and the shutdown finishes after more than 2000 ms. The else-if chain adds at
                    // most one spark per call.
                    specialEffectProgress += gameTime.ElapsedGameTime.Milliseconds / specialEffectSpan.TotalMilliseconds;

                    if (specialEffectProgress > 0.1f && sparkA == false)
                    {
                        sparkA = true;

                        EDMBase.selectCurrentStateDataIndependent(31, new Vector2(928.5f, 272.5f), 0.1f, -1);



                    }
                    else if (specialEffectProgress > 0.3f && sparkB == false)
                    {
                        sparkB = true;

                        EDMBase.selectCurrentStateDataIndependent(31, new Vector2(932.5f, 287.5f), 0.1f, -1);

                    }
                    else if (specialEffectProgress > 0.6f && sparkC == false)
                    {
                        sparkC = true;

                        EDMBase.selectCurrentStateDataIndependent(31, new Vector2(919.5f, 326.5f), 0.1f, -1);


                    }
                    else if (specialEffectProgress > 1.0)
                    {
                        soundEM.addSFX("SoldierShieldDown", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                        soundEM.addTrainingVoice("TrainingGoodJob");
                        powerShutdownSequenceA = false;
                        EDMBase.selectCurrentStateDataIndependent(35, new Vector2(578, 234), 0.1f, -1);
                        // Setting shield to 0 here is the only way, apart from damage, that room B
                        // instance 0 loses its 1000-point shield.
                        shield = 0;
                    }
                }
            }

            if (EDMBase.independentStateData.Count > 0)
            {

                // Overlays with waitCounter above zero lose one count per call and are not drawn
                // yet. Removals are collected and applied after the loop, which avoids changing
                // the list inside its own foreach.
                foreach (EnemyDisplayManagerBase.EnemeyStateDataOverride over in EDMBase.independentStateData)
                {
                    if (over.stateData.waitCounter <= 0)
                    {
                        EDMBase.changeStateDetailsIndepent(over, gameTime);
                        EDMBase.setDisplayOverRide(spriteDM, over);


                    }
                    else
                    {
                        over.stateData.waitCounter--;
                    }

                }

                foreach (EnemyDisplayManagerBase.EnemeyStateDataOverride over in EDMBase.deleteIndependentStateData)
                    EDMBase.independentStateData.Remove(over);

                EDMBase.deleteIndependentStateData.Clear();
            }



            // Advances the robot's own animation, then records base placement and draws it, as
            // room A does.
            changeStateDetails(EDMBase.currentStateData, gameTime);
            EDMBase.addBaseData(instanceId, basePosition, depthOffset, baseDepthOffset, deadDepthOffset);
            EDMBase.setDisplay(spriteDM, EDMBase.currentStateData);

        }

        /// <summary>
        /// Offset for the muzzle-flash overlay per instance. Any id other than 1 or 2 gets instance
        /// 0's offset.
        /// </summary>
        private Vector2 getFlashPosition(int instanceId)
        {
            switch (instanceId)
            {
                case 0:
                    return new Vector2(167, 0);
                case 1:
                    return new Vector2(3, 0);
                case 2:
                    return new Vector2(320, 0);
            }

            return new Vector2(167, 0);
        }
        /// <summary>
        /// Placement for each blast overlay, 40 to 46. Any other id falls back to (640, 360).
        /// </summary>
        private Vector2 getBlastVector(int blastId)
        {
            switch (blastId)
            {
                case 40:
                    return new Vector2(567, 275);

                case 41:
                    return new Vector2(580, 273);
                case 42:
                    return new Vector2(580, 274);

                case 43:
                    return new Vector2(350, 274);

                case 44:
                    return new Vector2(282, 274);

                case 45:
                    return new Vector2(729, 268);

                case 46:
                    return new Vector2(741, 272);
            }

            return new Vector2(640, 360);
        }

        /// <summary>
        /// Maps the hero's x to the blast state for this robot's lanes, or -1 when he is outside
        /// them. Instance 0 covers 500 to 650: below 550 gives 40, above 599 gives 41, and 550 to
        /// 599 gives 42, so x 575 yields 42 and x 599.5 yields 41. Instance 1 covers 200 to 330
        /// (below 270 gives 44, else 43). Instance 2 covers 800 to 950 (below 855 gives 46, else
        /// 45). Both room routines use it.
        /// </summary>
        private int canFireRoomB(float x)
        {
            if (instanceId == 0)
            {
                if (x >= 500.0f && x <= 650.0f)
                {

                    if (x < 550.0f)
                        return 40;
                    else if (x > 599.0f)
                        return 41;
                    else
                        return 42;
                }
            }
            else if (instanceId == 1)
            {
                if (x >= 200.0f && x <= 330.0f)
                {

                    if (x < 270)
                        return 44;
                    else
                        return 43;

                }

            }
            else if (instanceId == 2)
            {
                if (x >= 800.0f && x <= 950.0f)
                {

                    if (x < 855)
                        return 46;
                    else
                        return 45;
                }

            }

            return -1;
        }


        /// <summary>
        /// Returns true whenever the hero was in Cover on this call and the previous one. If the
        /// action and position are unchanged, it returns true on every call, and the counter only
        /// cycles between 0 and 1. Otherwise it returns true every pauseMax-th call: with pauseMax
        /// 3, a counter starting at 0 reaches 3 on the third changed call, fires and resets. The
        /// counter is shared by both paths.
        /// </summary>
        private bool checkForFire(HeroStatusData.currentAction currentAction, Vector2 currentPosition)
        {
            bool fire = false;

            if (heroLastAction == currentAction && heroLastAction == HeroStatusData.currentAction.Cover)
            {
                fire = true;
            }
            else if (heroLastAction == currentAction && heroLastPosition == currentPosition)
            {
                currentPauseCount++;
                if (currentPauseCount >= 2)
                {
                    currentPauseCount = 0;
                    fire = true;
                }
                else
                    fire = true;
            }
            else
            {
                currentPauseCount++;
                if (currentPauseCount >= pauseMax)
                {
                    currentPauseCount = 0;
                    fire = true;
                }
                else
                    fire = false;
            }

            heroLastAction = currentAction;
            heroLastPosition = currentPosition;

            return fire;

        }

        private bool checkForCover(HeroStatusData heroStatus)
        {

            if (heroStatus.currectActionType == HeroStatusData.currentAction.Cover)
            {
                // getRandomRange(100) yields 1 to 100, so values 1 to 9 give a 9 percent chance of
                // true while in Cover. CoverToAim and DuckToCover always give false, and every
                // other action gives true.
                int coverChance = getRandomRange(100);
                if (coverChance < 10)
                    return true;
                else
                    return false;

            }
            else if (heroStatus.currectActionType == HeroStatusData.currentAction.CoverToAim)
                return false;
            else if (heroStatus.currectActionType == HeroStatusData.currentAction.DuckToCover)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Picks an effect overlay by where the hero stands relative to the robot's base x. Within
        /// 100 units it uses 32, to the right 33, and to the left 31, each at its own y. A
        /// randomNumber below 50 places it 20 units right of the hero at depth 0.31, otherwise 20
        /// units left at 0.61. Example: base x 600 and hero x 650 give a distance of 50, so overlay
        /// 32.
        /// </summary>
        private void doMissLogic(Vector2 heroPosition, int randomNumber)
        {
            float heroXDistance = Math.Abs(heroPosition.X - basePosition.X);

            if (heroXDistance < 100)
            {

                if (randomNumber < 50)
                    EDMBase.selectCurrentStateDataIndependent(32, new Vector2(heroPosition.X + 20, 483), 0.31f, -1);
                else
                    EDMBase.selectCurrentStateDataIndependent(32, new Vector2(heroPosition.X - 20, 483), 0.61f, -1);

            }
            else if (heroPosition.X > basePosition.X)
            {
                if (randomNumber < 50)
                    EDMBase.selectCurrentStateDataIndependent(33, new Vector2(heroPosition.X + 20, 520), 0.31f, -1);
                else
                    EDMBase.selectCurrentStateDataIndependent(33, new Vector2(heroPosition.X - 20, 520), 0.61f, -1);

            }
            else
            {
                if (randomNumber < 50)
                    EDMBase.selectCurrentStateDataIndependent(31, new Vector2(heroPosition.X + 20, 473), 0.31f, -1);
                else
                    EDMBase.selectCurrentStateDataIndependent(31, new Vector2(heroPosition.X - 20, 473), 0.61f, -1);

            }
        }

        /// <summary>
        /// Random.Next(Upper) returns 0 to Upper-1, so this yields 1 to Upper. Next(0) returns 0,
        /// giving 1, and a negative Upper throws ArgumentOutOfRangeException.
        /// </summary>
        private int getRandomRange(int Upper)
        {
            return myRandom.Next(Upper) + 1;
        }

        /// <summary>
        /// Adds an action score to a time score. Prone adds 50, Aiming 10, Firing 5, Moving
        /// subtracts 20, and other actions add nothing. timeLength above 6000, 4000, 2000 or 1000
        /// adds 80, 60, 40 or 20, using only the highest threshold passed. Prone with 4500 gives
        /// 110, and Moving under 1000 gives -20, so the result can fall outside 0 to 100.
        /// </summary>
        private int fireAtTargetOdds(HeroStatusData heroStatus)
        {
            int currentChance = 0;

            if (heroStatus.currectActionType == HeroStatusData.currentAction.Prone)
                currentChance += 50;
            else if (heroStatus.currectActionType == HeroStatusData.currentAction.Aiming)
                currentChance += 10;
            else if (heroStatus.currectActionType == HeroStatusData.currentAction.Moving)
                currentChance -= 20;
            else if (heroStatus.currectActionType == HeroStatusData.currentAction.Firing)
                currentChance += 5;

            if (heroStatus.currectActionType == HeroStatusData.currentAction.Cover)
                currentChance = currentChance;

            if (heroStatus.timeLength > 6000)
                currentChance += 80;
            else if (heroStatus.timeLength > 4000)
                currentChance += 60;
            else if (heroStatus.timeLength > 2000)
                currentChance += 40;
            else if (heroStatus.timeLength > 1000)
                currentChance += 20;

            return currentChance;

        }

        /// <summary>
        /// Looks up the first hit rectangle that contains targetPosition, leaving NA if none does.
        /// It spawns the impact overlay at the hero's target point, then charges the shield and
        /// carries any overflow into health.
        /// </summary>
        private void addDamage(int damage, HeroStatusData heroStatusData)
        {
            bool shieldOverride = false;

            if (shield > 0)
                shieldOverride = true;

            Point point = new Microsoft.Xna.Framework.Point((int)targetPosition.X, (int)targetPosition.Y);
            EnemyStateData.targetRectangles.targetType target = EnemyStateData.targetRectangles.targetType.NA;

            foreach (EnemyStateData.targetRectangles rect in EDMBase.currentStateData.targetHitRectangles)
            {
                if (rect.rect.Contains(point) == true)
                {

                    target = rect.target;
                    break;
                }


            }

            int outcome = getRandomRange(100);
            if (outcome < 40)
                EDMBase.selectCurrentStateDataIndependent(31, heroStatusData.targetPosition, 0.1f, -1);
            else if (outcome < 75)
                EDMBase.selectCurrentStateDataIndependent(31, heroStatusData.targetPosition, 0.1f, -1);
            else
                EDMBase.selectCurrentStateDataIndependent(31, heroStatusData.targetPosition, 0.1f, -1);


            if (shield > 0)
            {
                EDMBase.selectCurrentStateDataIndependent(34, new Vector2(539, 231), 0.1f, -1);
                // While the shield is up, hits do half damage, truncated: 45 takes 22. Against
                // room B's 1000-point shield, hits of 50 take 25 each, so 40 of them empty it.
                shield -= (int)(damage * 0.5f);
            }
            else
            {
                // With no shield left, the full hit drives shield negative, and the block below
                // moves that amount into health.
                shield -= damage;
            }

            //takes health past 0
            if (shield < 0 && isAlive == true)
            {

                if (shieldOverride)
                {
                }

                // shield is negative here, so this subtracts the overflow. With shield 10, health
                // 30 and a hit of 50, the halved 25 leaves shield at -15 and health at 15. A
                // further hit of 40 then takes shield to -40 and health to -25.
                health += shield;
                shield = 0;

                // Health at or below zero marks the robot dead. The next routine call plays the
                // death state and explosion.
                if (!(health > 0))
                {
                    isAlive = false;

                }
            }

        }

        /// <summary>
        /// Shows the same impact overlay as addDamage, plus the shield overlay while shield is
        /// above zero, but never changes shield or health. The tutorial uses it before real damage
        /// is switched on.
        /// </summary>
        private void addDamageMetalSheet(int damage, HeroStatusData heroStatusData)
        {
            Point point = new Microsoft.Xna.Framework.Point((int)targetPosition.X, (int)targetPosition.Y);
            EnemyStateData.targetRectangles.targetType target = EnemyStateData.targetRectangles.targetType.NA;

            foreach (EnemyStateData.targetRectangles rect in EDMBase.currentStateData.targetHitRectangles)
            {
                if (rect.rect.Contains(point) == true)
                {

                    target = rect.target;
                    break;
                }


            }

            int outcome = getRandomRange(100);
            if (outcome < 40)
                EDMBase.selectCurrentStateDataIndependent(31, heroStatusData.targetPosition, 0.1f, -1);
            else if (outcome < 75)
                EDMBase.selectCurrentStateDataIndependent(31, heroStatusData.targetPosition, 0.1f, -1);
            else
                EDMBase.selectCurrentStateDataIndependent(31, heroStatusData.targetPosition, 0.1f, -1);


            if (shield > 0)
            {
                 EDMBase.selectCurrentStateDataIndependent(34, new Vector2(539, 231), 0.1f, -1);
            }


        }


        /// <summary>
        /// When EDMBase.updateState returns true and the state names a different next state that is
        /// not -1, the next state is selected at once, and flagForStateChange lets a later
        /// non-TrainingWait call step once more. getRandomRange(100) above 50 means 51 to 100, so
        /// leaving state 5 is redirected to state 8 half the time.
        /// </summary>
        private void changeStateDetails(EnemyStateData state, GameTime gameTime)
        {

            

            if (EDMBase.updateState(state, true,gameTime) == true)
            {
                
               
                if (state.nextStateId != state.stateId && state.nextStateId != -1)
                {
                    flagForStateChange = true;
                    
                    if (state.stateId == 5)
                    {
                        if (getRandomRange(100) > 50)
                            state.nextStateId = 8;
                    }
                    
                    EDMBase.selectCurrentStateData(state.nextStateId);
                }
            }



        }



    }
}
