/*
 * Runs the hero's per-frame animation state machine and turns it into sprite draw requests,
 * sounds, screen shake, controller vibration and camera offsets. addTestData fills stateData with
 * state-to-clip links and follow-on states, and selectCurrentStateData later copies frame ranges
 * and timing from masterCollection into those entries. changeState is the per-frame entry point.
 * It decays vibration, applies pending damage, steps any queued follow-on state, runs the gun
 * cooldown and blood overlays, handles the input request, advances independent overlay clips and
 * the main clip, then updates the battery, the camera offset and heroStatus. The fields
 * currentStateId, nextCurrentStateId and switchToNextId carry a clip chain across frames: a clip
 * that ends in one call is replaced at the start of the next call.
 */
using System;
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using GenericActionGameDisplay.Data;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;


namespace GenericActionGameDisplay
{
    /// <summary>
    /// One instance keeps the hero's state id, timers, hit points and effect queues between calls,
    /// so it must be driven once per frame through changeState to stay consistent.
    /// </summary>
    public class HeroDisplayManager
    {
        /// <summary>
        /// Game time at which the current action began; changeState subtracts it from total game
        /// time to produce heroStatus.timeLength.
        /// </summary>
        private TimeSpan timeLastCaptureStatus;

        //drawing switches
        public Vector2 basePosition = new Vector2(640, 446);
        /// <summary>
        /// Multiplies sprite size and the queued move offset; setHeroScale treats exactly zero as
        /// switching the hero off.
        /// </summary>
        private float scale = 1.0f;

        /// <summary>
        /// String commands read by changeState; a "FireGun" entry is consumed once and forces the
        /// FireExplore request for that frame.
        /// </summary>
        public List<string> variables = new List<string>();

        //state data
        private int currentStateId = 0;
        /// <summary>
        /// Follow-on state queued by changeStateDetails when a clip ends; it is applied at the
        /// start of the next changeState call, so chained clips switch one frame after the end is
        /// detected.
        /// </summary>
        private int nextCurrentStateId = 0;
        /// <summary>
        /// Set together with nextCurrentStateId and cleared once that id has been applied.
        /// </summary>
        private bool switchToNextId = false;

        //flash controls
        public bool isTransition = false;
        /// <summary>
        /// Result of getDirection, which compares the hero's X against a target's X.
        /// </summary>
        public enum aimDirection { Left, Center, Right };

        /// <summary>
        /// Requests passed into changeState; Off still lets overlays run but skips advancing and
        /// drawing the main clip.
        /// </summary>
        public enum baseStateEnum { Waiting, BasicStance, Aiming, Firing, ShotByEnemy,
                                    MoveLeft, MoveRight, Explore, FireExplore, Duck, Off};

        /// <summary>
        /// Clip library that state selection and all three draw helpers look up; clips must be
        /// loaded here before a state is selected, or the state keeps its old frame range.
        /// </summary>
        public DisplayDataMasterCollection masterCollection = new DisplayDataMasterCollection();

        //state data
        public List<HeroStateData> stateData = new List<HeroStateData>();

        //current clip data
        private string clipName;
        /// <summary>
        /// Overwritten by every selection and every draw call, so it holds the last clip looked up,
        /// which may be an overlay or blood clip rather than the main one.
        /// </summary>
        private DisplayDataClips currentClip = new DisplayDataClips();

        //effect list
        public List<Game1.effectListData> effectList = new List<Game1.effectListData>();

        //independent state data
        private List<HeroStateData> independentStateData = new List<HeroStateData>();
        /// <summary>
        /// Overlay states that finished during the foreach in changeState; they are collected here
        /// and removed afterwards because a List cannot be changed while it is enumerated.
        /// </summary>
        private List<HeroStateData> deleteIndependentStateData = new List<HeroStateData>();

        //timers 
        private TimeSpan shieldRecharge = TimeSpan.FromMilliseconds(1600);
        private double changeProgress = 0;

        /// <summary>
        /// Cooldown between shots. With 120 ms, a 16 ms frame adds about 0.133 to fireGunProgress,
        /// so about 8 frames pass before the next shot is allowed.
        /// </summary>
        private TimeSpan fireGun = TimeSpan.FromMilliseconds(120);
        /// <summary>
        /// Energy per shot: added to the battery when firing and checked with hasJuice before the
        /// cooldown re-arms.
        /// </summary>
        public int gunDamage = 20;
        private double fireGunProgress = 0;
        /// <summary>
        /// Cleared at the top of every heroOn pass; only the cooldown block sets it back to true,
        /// so a shot can only happen on a frame where that block re-arms it.
        /// </summary>
        public bool canFireGun = true;

        /// <summary>
        /// Horizontal room bounds. MoveLeft and MoveRight start only while basePosition.X is
        /// strictly inside them. With both left at 0 and X at 640, moving right never starts and
        /// moving left is allowed.
        /// </summary>
        public float XRoomMin = 0f;
        public float XRoomMax = 0f;

        /// <summary>
        /// Latch so the explore shot in state 3 fires only once per pass; it is reset when state 38
        /// is selected.
        /// </summary>
        private bool hasFireGun = false;
        /// <summary>
        /// Copied into every state's pauseCounter by updateState. With 3, a frame advances when the
        /// counter reaches 4, which is every 4th call.
        /// </summary>
        private int adjPauseCount = 3;

        /// <summary>
        /// A duck requested during a hop (states 19, 28 or 20) is held here and retried each frame
        /// while heroStatus.canTakeCover stays true.
        /// </summary>
        private bool pendingDuck = false;

        /// <summary>
        /// Counts shots in an unbroken burst; it is reset on any frame whose request is not Firing,
        /// and the end of changeState reads it to scale screen shake.
        /// </summary>
        private int burstCount = 0;
        /// <summary>
        /// Cycles through the muzzle-flash clips 7 to 11; starting at 6 means the first increment
        /// yields 7.
        /// </summary>
        private int muzzleCount = 6;

        /// <summary>
        /// Action at the end of the previous frame; comparing against it detects a change and
        /// restarts timeLength.
        /// </summary>
        private HeroStatusData.currentAction previousAction = HeroStatusData.currentAction.Waiting;

        //General Hero 
        public List<CurrentDisplayManagers.damageData> damagePendingList = new List<CurrentDisplayManagers.damageData>();
        /// <summary>
        /// Active full-screen blood overlays, each fading from alpha 255 to 0 and then being
        /// removed.
        /// </summary>
        private List<bloodDisplayData> bloodDisplayList = new List<bloodDisplayData>();

        public HeroStatusData heroStatus = new HeroStatusData();
        public BatteryData currentBattery = new BatteryData();
        private bool isAlive = true;

        /// <summary>
        /// Shared extra wait at the end of a one-shot clip. updateState decrements it each time a
        /// clip sits on its end frame, and the clip ends once it reaches zero or below.
        /// </summary>
        public int frameHold = 0;
        /// <summary>
        /// While true, changeState skips the whole input block; updateState clears it when the main
        /// clip ends.
        /// </summary>
        public bool isMovingLocked = false;
        public int maxHp = 500;
        public int hp = 500;
        private int HpDisplay = 0;
        /// <summary>
        /// False when scale is zero. The hero then gets no state logic or drawing, but the battery
        /// and camera offset still update.
        /// </summary>
        private bool heroOn = true;
        /// <summary>
        /// Set by fireGunExplore and cleared only when a FireExplore request finds the hero back in
        /// state 2. Until then it forces FireExplore every frame.
        /// </summary>
        private bool doFireExplore = false;
        /// <summary>
        /// Position jump queued when a move clip ends. It is applied, scaled, on the next frame
        /// that is not movement-locked, before input is handled.
        /// </summary>
        private bool isPendingOffset = false;
        private Vector2 offsetAmount = Vector2.Zero;
        /// <summary>
        /// Camera or target offset. It is eased from pendingTargetOffset back to zero over 20
        /// frames and nudged by bounceCameraFromMyMovement.
        /// </summary>
        public Vector2 currentTargetOffset = Vector2.Zero;
        private Vector2 pendingTargetOffset = Vector2.Zero;
        /// <summary>
        /// Frames elapsed in the current 20-frame ease of pendingTargetOffset.
        /// </summary>
        private int pendingTargetCounter = 0;
        /// <summary>
        /// Number of times a hop clip (19 or 28) has ended in a row; at most one repeat is allowed
        /// before landing.
        /// </summary>
        private int jumpCount = 0;

        private bool debugToggle = true;

        /// <summary>
        /// One blood overlay: its clip, its age in frames, the age after which it starts to fade,
        /// and its current alpha.
        /// </summary>
        public class bloodDisplayData
        {
            private int _clipId;
            private int _currentFrame;
            private int _fadeOutFrame;
            private byte _alpha;

            public int clipId { get { return _clipId; } set { _clipId = value; } }
            public int currentFrame { get { return _currentFrame; } set { _currentFrame = value; } }
            public int fadeOutFrame { get { return _fadeOutFrame; } set { _fadeOutFrame = value; } }
            public byte alpha { get { return _alpha; } set { _alpha = value; } }

        }

        /// <summary>
        /// Last display slot obtained from spriteDM; each draw helper overwrites it with a new
        /// slot.
        /// </summary>
        private DisplayDataGameVersion d = new DisplayDataGameVersion();
        /// <summary>
        /// Recomputed on each doBloodDisplay call; true if any overlay is younger than 10 frames.
        /// </summary>
        bool freshHit = false;
        /// <summary>
        /// Recomputed on each doBloodDisplay call; true if an overlay aged 10 to 29 exists and none
        /// is younger.
        /// </summary>
        bool doShake = false;
        /// <summary>
        /// Colour built from an overlay's alpha, with all four channels equal.
        /// </summary>
        Color newColor = new Color();

        public void reset()
        {
        }

        /// <summary>
        /// Reset to 0 by selectCurrentStateData before each lookup, so clips marked
        /// isSyncPreviousClip also start at startFrameNumber plus zero.
        /// </summary>
        int frameOffset = 0;

        /// <summary>
        /// Returned by getStateFromId when no state id matches, so callers always receive a
        /// non-null object.
        /// </summary>
        private HeroStateData s = new HeroStateData();

        /// <summary>
        /// Shared generator for camera bounce, the random camera jitter and the public random
        /// helpers.
        /// </summary>
        private Random myRandom = new Random();

        /// <summary>
        /// Builds the state table. Each entry links a state id to a clip id and to the state that
        /// follows when its clip ends, and -1 marks overlay clips that never chain. Frame ranges
        /// stay unset until a selection method copies them from masterCollection. For example,
        /// firing chains 3 to 6 to 2.
        /// </summary>
        public void addTestData()
        {
   

            HeroStateData hsd;
            HeroStateData.perFramePositionOffset pfpo = new HeroStateData.perFramePositionOffset();

            //Common
            hsd = new HeroStateData();
            // State 0 leads to state 1.
            hsd.clipId = 0;
            hsd.stateId = 0;
            hsd.nextStateId = 1;
            stateData.Add(hsd);

            hsd = new HeroStateData();
            hsd.clipId = 1;
            // State 38 reuses clip 1 and chains to firing state 3; the FireExplore request enters
            // the firing chain through it.
            hsd.stateId = 38;
            hsd.nextStateId = 3;
            stateData.Add(hsd);

            //Basic
            hsd = new HeroStateData();
            // State 1 plays into state 2. State 2 names itself as next, so it never queues a
            // switch and acts as the idle stance.
            hsd.clipId = 1;
            hsd.stateId = 1;
            hsd.isFrameAnimated = true; 
            hsd.nextStateId = 2;
            stateData.Add(hsd);    
            
            hsd = new HeroStateData();
            hsd.clipId = 2;
            hsd.stateId = 2;
            hsd.nextStateId = 2;
            hsd.isSyncPreviousClip = false;
            stateData.Add(hsd);

            //Firing Clips
            hsd = new HeroStateData();
            // A shot restarts state 3, which plays into 6 and then returns to stance 2.
            hsd.clipId = 3;
            hsd.stateId = 3;
            hsd.nextStateId = 6;
            hsd.isSyncPreviousClip = false;
            stateData.Add(hsd);

            hsd = new HeroStateData();
            hsd.clipId = 6;
            hsd.stateId = 6;
            hsd.nextStateId = 2;
            hsd.isSyncPreviousClip = false;
            stateData.Add(hsd);

            //Exploring Clips
            hsd = new HeroStateData();
            // State 4 holds the explore pose; state 13 is the entry that ends in 4.
            hsd.clipId = 4;
            hsd.stateId = 4;
            hsd.nextStateId = 4;
            hsd.isSyncPreviousClip = false;
            stateData.Add(hsd);

            hsd = new HeroStateData();
            hsd.clipId = 13;
            hsd.stateId = 13;
            hsd.nextStateId = 4;
            hsd.isSyncPreviousClip = false;
            stateData.Add(hsd);

            //Muzzle Flare
            hsd = new HeroStateData();
            // States 7 to 12 are muzzle-flash overlays played through independentStateData; with
            // next -1 they are simply removed when their clip ends.
            hsd.clipId = 7;
            hsd.stateId = 7;
            hsd.nextStateId = -1;
            hsd.isSyncPreviousClip = false;
            stateData.Add(hsd);

            hsd = new HeroStateData();
            hsd.clipId = 8;
            hsd.stateId = 8;
            hsd.nextStateId = -1;
            hsd.isSyncPreviousClip = false;
            stateData.Add(hsd);

            hsd = new HeroStateData();
            hsd.clipId = 9;
            hsd.stateId = 9;
            hsd.nextStateId = -1;
            hsd.isSyncPreviousClip = false;
            stateData.Add(hsd);

            hsd = new HeroStateData();
            hsd.clipId = 10;
            hsd.stateId = 10;
            hsd.nextStateId = -1;
            hsd.isSyncPreviousClip = false;
            stateData.Add(hsd);

            hsd = new HeroStateData();
            hsd.clipId = 11;
            hsd.stateId = 11;
            hsd.nextStateId = -1;
            hsd.isSyncPreviousClip = false;
            stateData.Add(hsd);

            hsd = new HeroStateData();
            hsd.clipId = 12;
            hsd.stateId = 12;
            hsd.nextStateId = -1;
            hsd.isSyncPreviousClip = false;
            stateData.Add(hsd);

            //Left-Right Moving
            hsd = new HeroStateData();
            // Left step. When clip 18 ends, changeState redirects it to hop 19 if the stick is
            // held left; otherwise it returns to 2.
            hsd.clipId = 18;
            hsd.stateId = 18;
            hsd.nextStateId = 2;
            hsd.isSyncPreviousClip = false;
            stateData.Add(hsd);

            hsd = new HeroStateData();
            // Left hop; it repeats once while the stick stays left, then lands through 20.
            hsd.clipId = 19;
            hsd.stateId = 19;
            hsd.nextStateId = 2;
            stateData.Add(hsd);

            hsd = new HeroStateData();
            hsd.clipId = 20;
            hsd.stateId = 20;
            hsd.nextStateId = 2;
            stateData.Add(hsd);

            hsd = new HeroStateData();
            // Right step. State 26 plays into 27, which changeState can redirect to hop 28 that
            // lands through 29.
            hsd.clipId = 26;
            hsd.stateId = 26;
            hsd.nextStateId = 27;
            stateData.Add(hsd);

            hsd = new HeroStateData();
            hsd.clipId = 27;
            hsd.stateId = 27;
            hsd.nextStateId = 2;
            stateData.Add(hsd);

            hsd = new HeroStateData();
            hsd.clipId = 28;
            hsd.stateId = 28;
            hsd.nextStateId = 2;
            stateData.Add(hsd);

            hsd = new HeroStateData();
            hsd.clipId = 29;
            hsd.stateId = 29;
            hsd.nextStateId = 2;
            stateData.Add(hsd);

            //Hurt Stance
            hsd = new HeroStateData();
            // Hurt clip, added as an overlay by applyDamage when the battery has enough charge to
            // cover the incoming damage.
            hsd.clipId = 30;
            hsd.stateId = 30;
            hsd.nextStateId = 30;
            hsd.isSyncPreviousClip = false;
            stateData.Add(hsd);

            //Pressed Against Col
            hsd = new HeroStateData();
            // State 5 names itself as next, so it holds without chaining.
            hsd.clipId = 5;
            hsd.stateId = 5;
            hsd.nextStateId = 5;
            stateData.Add(hsd);


            //exploring using gun
            hsd = new HeroStateData();
            // Duck into cover: 14 plays into 15 and then into 16, which holds the cover pose.
            hsd.clipId = 14;
            hsd.stateId = 14;
            hsd.nextStateId = 15;
            stateData.Add(hsd);

            hsd = new HeroStateData();
            hsd.clipId = 15;
            hsd.stateId = 15;
            hsd.nextStateId = 16;
            stateData.Add(hsd);

            hsd = new HeroStateData();
            hsd.clipId = 16;
            hsd.stateId = 16;
            hsd.nextStateId = 16;
            stateData.Add(hsd);

            //Firing in a covered position
            hsd = new HeroStateData();
            // Pop out of cover to shoot: 32 plays into 31 and then back to stance 2.
            hsd.clipId = 32;
            hsd.stateId = 32;
            hsd.nextStateId = 31;
            stateData.Add(hsd);

            hsd = new HeroStateData();
            hsd.clipId = 31;
            hsd.stateId = 31;
            hsd.nextStateId = 2;
            stateData.Add(hsd);

            //Get shot - Dead
            hsd = new HeroStateData();
            // Death clip, with no follow-on state.
            hsd.clipId = 40;
            hsd.stateId = 40;
            hsd.nextStateId = -1;
            stateData.Add(hsd);

            //Get shot - Flying Back
            hsd = new HeroStateData();
            // Knock-back after a hit: 33 plays into 34 and then back to stance 2.
            hsd.clipId = 33;
            hsd.stateId = 33;
            hsd.nextStateId = 34;
            stateData.Add(hsd);

            hsd = new HeroStateData();
            hsd.clipId = 34;
            hsd.stateId = 34;
            hsd.nextStateId = 2;
            stateData.Add(hsd);

        }

        public void setHeroScale(float value)
        {
            // Exactly zero disables all hero state logic and drawing; any other value, including a
            // negative one, enables it again.
            scale = value;
            if (scale == 0) heroOn = false;
            else heroOn = true;
        }

        public HeroStatusData.currentAction getCurrentAction()
        {
            // Returns the action recorded by the most recent changeState call.
            return heroStatus.currectActionType;
        }

        public void fireGunExplore()
        {
            // Latched until the FireExplore sequence returns to state 2; see doFireExplore.
            doFireExplore = true;
        }

        /// <summary>
        /// Per-frame update. spriteDM receives the draw requests, shake is raised in place, and
        /// moveAmount is the horizontal stick value compared against ±0.6 to turn steps into hops.
        /// </summary>
        public void changeState(SoundEffectsManager soundEM, HeroDisplayManager.baseStateEnum currentStateFromInput,
            SpriteDisplayDataManager spriteDM, Vector2 currentTargetPosition, bool DebugSwitch,
            GameTime gameTime, CurrentDisplayManagers.screenShakeData shake, float moveAmount)
        {

            // Vibration decays 0.25 per frame for A and 0.37 for B, clamped at zero. For example,
            // a shot adds 0.66 to A, which falls to 0.41, 0.16 and then 0 over three frames.
            if (heroStatus.vibrateA > 0)
            {
                heroStatus.vibrateA += -0.25f;
                if (heroStatus.vibrateA < 0) heroStatus.vibrateA = 0;
            }

            if (heroStatus.vibrateB > 0)
            {
                heroStatus.vibrateB += -0.37f;
                if (heroStatus.vibrateB < 0) heroStatus.vibrateB = 0;
            }


            if (heroOn)
            {

                // The latch overrides whatever the caller requested, every frame until it is
                // cleared.
                if(doFireExplore)
                {
                    currentStateFromInput = baseStateEnum.FireExplore;
                }
                
                // Disarms the gun before the cooldown check further down, so firing in this frame
                // depends on that check re-arming it.
                canFireGun = false;
               

                // Damage taken this frame can replace the request with ShotByEnemy.
                currentStateFromInput = applyDamage(currentStateFromInput, spriteDM, soundEM);

                // Breaking right after Remove stops the loop before the changed list is enumerated
                // again.
                foreach (string temp in variables)
                {
                    if (temp == "FireGun")
                    {
                        currentStateFromInput = baseStateEnum.FireExplore;
                        variables.Remove(temp);
                        
                        break;
                    }
                }

                // Any frame that is not a firing request ends the burst.
                if (currentStateFromInput != baseStateEnum.Firing)
                    burstCount = 0;


                // Applies the follow-on state queued by the previous frame's changeStateDetails
                // and loads its clip data.
                if (switchToNextId)
                {

                    // Restores the default frame pace whenever a chained state is entered.
                    adjPauseCount = 3;

                    // A step clip that ends while the stick is pushed past 0.6 becomes a hop and
                    // nudges the camera offset. Otherwise the id queued by changeStateDetails is
                    // kept.
                    if(currentStateId == 18 || currentStateId == 27)
                    {
                        if (currentStateId == 18 && moveAmount < -0.6f)
                        {
                            pendingTargetOffset += new Vector2(-5, 1);
                            nextCurrentStateId = 19;
                        }
                        else if (currentStateId == 27 && moveAmount > 0.6f)
                        {
                            pendingTargetOffset += new Vector2(5, 1);
                            nextCurrentStateId = 28;
                        }
                    }
                    else if(currentStateId == 19)
                    {
                        // The first end of hop 19 gives jumpCount 1; if the stick is still left,
                        // the hop repeats and the hero moves 118 px left. The second end gives 2
                        // and lands in 20.
                        jumpCount++;
                        if (moveAmount < -0.6f && jumpCount < 2)
                        {
                            basePosition.X -= 118;
                            nextCurrentStateId = 19;
                        }
                        else
                        {
                            jumpCount = 0;
                            nextCurrentStateId = 20;
                        }
                    }
                    else if (currentStateId == 28)
                    {
                        // Same rule for the right hop, but the repeat does not shift basePosition
                        // here.
                        jumpCount++;
                        if (moveAmount > 0.6f && jumpCount < 2)
                        {
                            nextCurrentStateId = 28;
                        }
                        else
                        {
                            jumpCount = 0;
                            nextCurrentStateId = 29;
                        }
                    }

                    switchToNextId = false;
                    currentStateId = nextCurrentStateId;
                    // Copies the new state's frame range and timing from the clip library.
                    selectCurrentStateData(currentStateId);

                }

                // Cooldown. Progress adds elapsed milliseconds divided by 120. At 1 or more the
                // gun re-arms only if the battery has juice for gunDamage; otherwise progress is
                // held at 1.1 so the check runs again next frame.
                if (!canFireGun)
                {
                    // ElapsedGameTime.Milliseconds is the milliseconds component of the TimeSpan,
                    // not its total.
                    fireGunProgress += gameTime.ElapsedGameTime.Milliseconds / fireGun.TotalMilliseconds;
                    if (fireGunProgress >= 1)
                    {
                        if (!currentBattery.hasJuice(gunDamage)) 
                        {
                            burstCount = 0;
                            fireGunProgress = 1.1f;
                            canFireGun = false;
                        }
                        else {
                            fireGunProgress = 0;
                            canFireGun = true;
                        }
                    }
                }

                // Ages blood overlays, draws them and adds their shake before the hero clip is
                // handled.
                doBloodDisplay(spriteDM, shake);

                if(DebugSwitch) debugToggle = true;
                //debug removal of offset for move lock
                if (!isMovingLocked && debugToggle)
                {

                    // The input block runs only while movement is not locked. First the queued
                    // end-of-move jump is applied: for example, clip 27 ending queues (49, 0),
                    // which moves the hero 24.5 px at scale 0.5.
                    if (isPendingOffset)
                    {
                        isPendingOffset = false;
                        basePosition += offsetAmount * scale;
                    }

                    // While in cover, a move request is treated as aiming.
                    if (heroStatus.currectActionType == HeroStatusData.currentAction.Cover && currentStateFromInput == baseStateEnum.MoveLeft)
                        currentStateFromInput = baseStateEnum.Aiming;
                    else if (heroStatus.currectActionType == HeroStatusData.currentAction.Cover && currentStateFromInput == baseStateEnum.MoveRight)
                        currentStateFromInput = baseStateEnum.Aiming;

                    // A held duck request wins over the caller's request until cover becomes
                    // unavailable.
                    if (pendingDuck)
                    {
                        if (heroStatus.canTakeCover)
                        {
                            currentStateFromInput = baseStateEnum.Duck;
                        }
                        else pendingDuck = false;
                    }

                    switch (currentStateFromInput)
                    {
                        case baseStateEnum.Waiting:
                            heroStatus.currectActionType = HeroStatusData.currentAction.Waiting;
                            break;
                        case baseStateEnum.Aiming:


                            // Aiming from the cover hold (16) marks Cover and commits the pending
                            // cover id. An id of -1 drops the state id to 1 without reloading clip
                            // data.
                            if (currentStateId == 16)
                            {
                                heroStatus.currectActionType = HeroStatusData.currentAction.Cover;
                                heroStatus.coverId = heroStatus.pendingCoverId;

                                if (heroStatus.pendingCoverId == -1)
                                {
                                    currentStateId = 1;
                                }
                            }
                            else if (currentStateId == 4)
                            {
                                // Aiming out of the explore pose moves the state id to 1 without
                                // reloading clip data.
                                currentStateId = 1;
                            }
                            else
                            {
                                
                                // Restarts the action timer when aiming begins.
                                heroStatus.currectActionType = HeroStatusData.currentAction.Aiming;
                                if (previousAction != HeroStatusData.currentAction.Aiming)
                                    timeLastCaptureStatus = gameTime.TotalGameTime;
                               
                            }
                            break;
                        case baseStateEnum.Firing:


                            //You were in cover trying to fire now
                            if (heroStatus.currectActionType == HeroStatusData.currentAction.Cover || heroStatus.currectActionType == HeroStatusData.currentAction.CoverToAim)
                            {
                                // The first fire request in cover switches to CoverToAim and, from
                                // the cover hold, plays pop-out 32. Once the chain reaches stance
                                // 2 the action becomes Aiming, so a later request falls through to
                                // the normal shot.
                                heroStatus.currectActionType = HeroStatusData.currentAction.CoverToAim;
                                if(currentStateId == 16) 
                                {
                                    currentStateId = 32;
                                    selectCurrentStateData(32);
                                }
                                else if (currentStateId == 2) heroStatus.currectActionType = HeroStatusData.currentAction.Aiming;
                                // No shot is taken on a frame spent leaving cover.
                                canFireGun = false;

                                

                            }
                            else if (canFireGun)
                            {
                                // A shot adds vibration, extends the burst, restarts the cooldown,
                                // charges the battery, plays the sound and queues a muzzle
                                // overlay.
                                heroStatus.vibrateA += 0.66f;
                                heroStatus.vibrateB += 0.9f;
                                burstCount++;
                                fireGunProgress = 0;
                                currentBattery.addEnergy(gunDamage);
                                soundEM.addSFX("LaserBlasterA", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                                
                                // Muzzle clips cycle 7, 8, 9, 10, 11 and then back to 7; clips 7
                                // and 9 also add overlay 12.
                                muzzleCount++;
                                if (muzzleCount > 11) muzzleCount = 7;
                                independentStateData.Add(selectCurrentStateByClipId(muzzleCount)); //7-11
                                if(muzzleCount == 7 || muzzleCount == 9) independentStateData.Add(selectCurrentStateByClipId(12));

                                // Each shot restarts firing clip 3 from its first frame.
                                currentStateId = 3;
                                selectCurrentStateData(currentStateId);
                            }
                            break;
                        case baseStateEnum.Duck:
                            // A duck during a hop waits for the hop to finish. A duck from any
                            // state outside the duck and cover chain (14, 15, 16, 32) starts the
                            // duck.
                            if (currentStateId == 19 || currentStateId == 28 || currentStateId == 20)
                            {
                                pendingDuck = true;
                            }
                            else if (currentStateId != 14 && currentStateId != 15 && currentStateId != 16 && currentStateId != 32)
                            {
                                pendingDuck = false;
                                heroStatus.currectActionType = HeroStatusData.currentAction.DuckToCover;
                                currentStateId = 14;
                                selectCurrentStateData(14);
                            }
                            break;
                        case baseStateEnum.ShotByEnemy:
                            // Does not restart the knock-back while it is already playing.
                            if (currentStateId != 33 && currentStateId != 34)
                            {
                                currentStateId = 33;
                                selectCurrentStateData(currentStateId);
                            }
                            break;
                        case baseStateEnum.MoveLeft:
                            // Moving only starts inside the room bounds, and only from stance 2 or
                            // firing 3; other states just record the Moving action.
                            if (basePosition.X > XRoomMin)
                            {
                                heroStatus.currectActionType = HeroStatusData.currentAction.Moving;
                                if (currentStateId == 2 || currentStateId == 3)
                                {
                                    canFireGun = false;
                                    currentStateId = 18;
                                    selectCurrentStateData(currentStateId);
                                }
                            }
                            break;
                        case baseStateEnum.MoveRight:
                            if (basePosition.X < XRoomMax)
                            {
                                heroStatus.currectActionType = HeroStatusData.currentAction.Moving;
                                if (currentStateId == 2 || currentStateId == 3)
                                {
                                    canFireGun = false;
                                    currentStateId = 26;
                                    selectCurrentStateData(currentStateId);
                                }
                            }
                            break;
                        case baseStateEnum.Explore:
                            // Starts the explore entry only when not already exploring.
                            if (currentStateId != 4 && currentStateId != 13)
                            {
                                currentStateId = 13;
                                selectCurrentStateData(currentStateId);
                            }
                            break;
                        case baseStateEnum.FireExplore:
                            // From explore pose 4 this plays state 38, which chains into 3. In
                            // state 3 the shot fires once, when the frame number equals 2, and
                            // from frame 3 on the action becomes FiredExplore. Back in state 2,
                            // the latch clears.
                            heroStatus.currectActionType = HeroStatusData.currentAction.Firing;
                            if (currentStateId == 4)
                            {
                                currentStateId = 38;
                                selectCurrentStateData(currentStateId);
                                hasFireGun = false;
                            }
                            else if (currentStateId == 3)
                            {
                                // currentFrame is the clip's absolute frame number, so this
                                // compares against frame 2 of the texture sequence, not the second
                                // frame of the clip.
                                if (getStateFromId(3).currentFrame == 2 && !hasFireGun)
                                {
                                    hasFireGun = true;
                                    currentBattery.addEnergy(20);
                                    soundEM.addSFX("LaserBlasterA", SoundEffectsManager.soundData.soundEffectType.SFX, false);


                                    // Uses the current muzzleCount without advancing it, wrapping
                                    // only if it is past 11.
                                    if (muzzleCount > 11) muzzleCount = 7;
                                    independentStateData.Add(selectCurrentStateByClipId(muzzleCount));
                                    
                                }

                                if (getStateFromId(3).currentFrame >= 3)
                                    heroStatus.currectActionType = HeroStatusData.currentAction.FiredExplore;
                            }
                            else if (currentStateId == 2)
                            {
                                doFireExplore = false;
                                heroStatus.currectActionType = HeroStatusData.currentAction.Waiting;
                            }
                            break;
                    }

                }
                else
                {
                }

                // Each overlay waits out its waitCounter first, then advances one step and draws.
                // Finished overlays are removed after the loop.
                if (independentStateData.Count > 0)
                {
                   
                    foreach (HeroStateData temp in independentStateData)
                    {
                        if(temp.waitCounter <= 0)
                        {
                            changeStateDetailsIndepent(temp);
                            setDisplayIndependent(spriteDM, temp);
                        }
                        else temp.waitCounter--;
                    }

                    foreach (HeroStateData temp2 in deleteIndependentStateData)
                        independentStateData.Remove(temp2);

                    deleteIndependentStateData.Clear();
                }

                // The main clip advances and draws unless the request is Off.
                if (currentStateFromInput != baseStateEnum.Off)
                {
                    changeStateDetails(currentStateId, soundEM);
                    setDisplay(spriteDM, getStateFromId(currentStateId));
                }

  
                

            }

            // The battery updates every frame, even while the hero is off.
            currentBattery.updateBattery(gameTime);

            float amountToMove;
            // Eases the camera offset from pendingTargetOffset to zero with smoothstep over 20
            // frames; for example, counter 10 gives t = 0.5, about half way.
            if(pendingTargetOffset != Vector2.Zero)
            {
                pendingTargetCounter++;
                amountToMove = (pendingTargetCounter) / 20f;
                currentTargetOffset = Vector2.SmoothStep(pendingTargetOffset, Vector2.Zero, amountToMove);

                // getRandomRange(100) returns 1 to 100, so a value above 70 has a 30% chance. The
                // offset is zeroed 30% of the time, and otherwise doubled 30% of the time.
                if (getRandomRange(100) > 70) currentTargetOffset = Vector2.Zero;
                else if (getRandomRange(100) > 70) currentTargetOffset += currentTargetOffset;
                
                if (pendingTargetCounter >= 20)
                {
                    pendingTargetOffset = Vector2.Zero;
                    pendingTargetCounter = 0;
                }
               
            }

            if (heroOn)
            {
                // A changed action restarts the elapsed-time count, which is reported in
                // milliseconds.
                if (heroStatus.currectActionType != previousAction)
                    timeLastCaptureStatus = gameTime.TotalGameTime;
                heroStatus.timeLength = gameTime.TotalGameTime.TotalMilliseconds - timeLastCaptureStatus.TotalMilliseconds;
                heroStatus.currentPosition = basePosition;
                // Sustained bursts raise the shake: 3..9 shots add 1, 10..20 add 2, over 20 add 3.
                if (burstCount > 2 && burstCount < 10)
                    shake.currentShakeLevel++;
                else if (burstCount >= 10 && burstCount <= 20)
                    shake.currentShakeLevel += 2;
                else if (burstCount > 20)
                    shake.currentShakeLevel += 3;

                // Recorded last so the next frame can detect action changes.
                previousAction = heroStatus.currectActionType;
            }
        }


        /// <summary>
        /// Each overlay adds vibration and ages one frame. Past fadeOutFrame its alpha drops by 1
        /// per frame, and a value of 1 or less becomes 0. For clip 40 with fadeOutFrame 20, alpha
        /// is 254 at frame 21 and reaches 0 at frame 274.
        /// </summary>
        private void doBloodDisplay(SpriteDisplayDataManager spriteDM, CurrentDisplayManagers.screenShakeData shake)
        {
            freshHit = false;
            doShake = false;

            foreach (bloodDisplayData b in bloodDisplayList)
            {
                heroStatus.vibrateA += 0.06f;
                heroStatus.vibrateB += 0.13f;
                b.currentFrame++;

                // Any overlay younger than 10 frames sets freshHit; otherwise one aged 10 to 29
                // sets doShake. freshHit takes precedence when the shake is applied.
                if (b.currentFrame < 10) freshHit = true;
                else if (b.currentFrame < 30) doShake = true;

                if (b.currentFrame > b.fadeOutFrame && b.alpha != 0)
                {
                    b.alpha -= 1;
                    if (b.alpha <= 1)
                        b.alpha = 0;
                }

                // All four channels follow alpha, so the overlay fades out as alpha falls.
                newColor = new Color(b.alpha, b.alpha, b.alpha, b.alpha);

                setDisplayBoodEffects(spriteDM, b.clipId, newColor);

            }

            // At most one fully faded overlay is removed per frame; the break is needed because
            // the list is being enumerated.
            foreach (bloodDisplayData b in bloodDisplayList)
            {
                if (b.alpha == 0)
                {
                    bloodDisplayList.Remove(b);
                    break;
                }
            }

            if(freshHit)  shake.currentShakeLevel++;
            else if (doShake)  shake.currentShakeLevel += 2;
        }

        /// <summary>
        /// Sums and clears the pending hits and asks the battery for the hp loss through addDamage.
        /// The hurt overlay plays if hasJuice is true for the total. Any real hp change adds sound
        /// and blood and turns the request into ShotByEnemy.
        /// </summary>
        private HeroDisplayManager.baseStateEnum applyDamage(HeroDisplayManager.baseStateEnum currentStateFromInput, SpriteDisplayDataManager spriteDM, SoundEffectsManager soundEM)
        {
            if (damagePendingList.Count > 0)
            {
                int totalForcedDamage = 0;
                foreach (CurrentDisplayManagers.damageData d in damagePendingList)
                {
                    totalForcedDamage += d.amount;
                }

                damagePendingList.Clear();

                if (currentBattery.hasJuice(totalForcedDamage))
                {
                    independentStateData.Add(selectCurrentStateByClipId(30));
                }

                // Kept so the hit reaction only fires when addDamage actually reduced hp.
                int origHp = hp;
                hp -= currentBattery.addDamage(totalForcedDamage);
              
                if (hp != origHp)
                {
                    soundEM.addSFX("FemaleHurt", SoundEffectsManager.soundData.soundEffectType.SFX, false);

                    addBloodData(hp);
                    currentStateFromInput = HeroDisplayManager.baseStateEnum.ShotByEnemy;
                }

                // Death is flagged at zero hp or below.
                if (hp <= 0)
                {
                    heroStatus.isDead = true;
                }
            }
            return currentStateFromInput;
        }

        /// <summary>
        /// Layers blood by remaining hp: below 30 adds clips 42, 41 and 40; 30 to 59 adds 41 and
        /// 40; 60 or more adds only 40. If overlays already exist, a matching one is restarted
        /// instead of duplicated.
        /// </summary>
        private void addBloodData(int hp)
        {
            // Placeholder; every branch replaces it before adding.
            bloodDisplayData bdd = new bloodDisplayData();

            if (bloodDisplayList.Count == 0)
            {
                if (hp < 30)
                {
                    bdd = new bloodDisplayData();
                    bdd.clipId = 42;
                    bdd.alpha = 255;
                    bdd.fadeOutFrame = 10;
                    bloodDisplayList.Add(bdd);
                }

                if (hp < 60)
                {
                    bdd = new bloodDisplayData();
                    bdd.clipId = 41;
                    bdd.alpha = 255;
                    bdd.fadeOutFrame = 15;
                    bloodDisplayList.Add(bdd);
                }

                bdd = new bloodDisplayData();
                bdd.clipId = 40;
                bdd.alpha = 255;
                bdd.fadeOutFrame = 20;
                bloodDisplayList.Add(bdd);

            }
            else
            {
                if (hp < 30)
                {
                    // checkBloodReset restarts an existing clip-42 overlay and returns true, so a
                    // new one is added only when none exists.
                    if (!checkBloodReset(42, true))
                    {
                        bdd = new bloodDisplayData();
                        bdd.clipId = 42;
                        bdd.alpha = 255;
                        bdd.fadeOutFrame = 10;
                        bloodDisplayList.Add(bdd);
                    }
                }

                if (hp < 60)
                {
                    if (!checkBloodReset(41, true))
                    {
                        bdd = new bloodDisplayData();
                        bdd.clipId = 41;
                        bdd.alpha = 255;
                        bdd.fadeOutFrame = 15;
                        bloodDisplayList.Add(bdd);
                    }
                }

                if (!checkBloodReset(40, true))
                {
                    bdd = new bloodDisplayData();
                    bdd.clipId = 40;
                    bdd.alpha = 255;
                    bdd.fadeOutFrame = 20;
                    bloodDisplayList.Add(bdd);
                }
            }

            

            
        }

        /// <summary>
        /// Finds the first overlay with clipId. When reset is true it restores full alpha and age
        /// 0, so the fade starts over.
        /// </summary>
        private bool checkBloodReset(int clipId, bool reset)
        {
            foreach (bloodDisplayData b in bloodDisplayList)
                if (b.clipId == clipId)
                {
                    if (reset)
                    {
                        b.alpha = 255;
                        b.currentFrame = 0;
                    }
                    return true;
                }
            return false;
        }

        /// <summary>
        /// Advances the main clip one step. When it ends, this queues the hop or step position jump
        /// or the duck sounds, and chains to nextStateId unless the state names itself.
        /// </summary>
        private void changeStateDetails(int stateId, SoundEffectsManager soundEM)
        {
            //state selection
            HeroStateData s;
            s = getStateFromId(stateId);

            bool isChangingStates = updateState(s, true);



            if(isChangingStates)
            {

                // End-of-clip jumps in px, before scaling: 18 gives −52, 27 gives +49, landing 20
                // gives −135, and hop 28 gives +135.
                if(currentStateId == 18)
                {
                    isPendingOffset = true;
                    offsetAmount = new Vector2(-52, 0);
                }
                else if(currentStateId == 27)
                {
                    isPendingOffset = true;
                    offsetAmount = new Vector2(49, 0);
                }
                else if (currentStateId == 20)
                {
                    isPendingOffset = true;
                    offsetAmount = new Vector2(-135, 0);
                }
                else if (currentStateId == 28)
                {
                    isPendingOffset = true;
                    offsetAmount = new Vector2(135, 0);
                }
                else if (currentStateId == 14)
                {
                    soundEM.addSFX("HuhA", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                    soundEM.addSFX("Thump", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                }


                // A state that names itself never queues a switch, so a one-shot clip stays on its
                // end frame.
                if(s.stateId != s.nextStateId)
                {     
                    switchToNextId = true;
                    nextCurrentStateId = s.nextStateId;
                }
            }
        }

        /// <summary>
        /// Overlays pass canEndState false, so finishing them never unlocks movement; they are
        /// queued for removal instead.
        /// </summary>
        private void changeStateDetailsIndepent(HeroStateData state)
        {

            if (updateState(state, false))
            {
                deleteIndependentStateData.Add(state);
            }
        }

        //return state
        private HeroStateData getStateFromId(int stateId)
        {
            // Linear scan that returns the first matching state id.
            foreach (HeroStateData sd in stateData)
                if (sd.stateId == stateId) return sd;
            return s;
        }

        //incoming frame data
        private int getCurrentFrame(int current, int max, int min, bool isLoop, bool isPingPong, bool isPingPongDown, bool isReverseFrame)
        {
            // Looping wraps past max to min, so with min 0 and max 5, frame 5 becomes 0. Ping-pong
            // clamps in the current direction, and updateState flips that direction. A one-shot
            // clip counts toward max and stops there; reversed clips pass the smaller end frame as
            // max.
            int frame = current;
            if (isLoop)
            {
                frame++;
                if (frame > max) frame = min;

                return frame;
            }
            else if (isPingPong && !isPingPongDown)
            {
                frame++;
                if (frame > max) frame = max;
                return frame;
            }
            else if (isPingPong && isPingPongDown)
            {
                frame--;
                if (frame < min) frame = min;
                return frame;
            }
            else
            {
                if (isReverseFrame)
                {
                    frame--; 
                    if (frame < max) frame = max;
                }
                else 
                {
                    frame++;
                    if (frame > max) frame = max;
                }

                return frame;
            }
        }

        private void bounceCameraFromMyMovement(int y, int x)
        {
            // Random offset in [1 − x, x]; for x = 75 that is −74 to 75.
            x = getRandomRange(x * 2) - x;
            y = getRandomRange(y * 2) - y;
            currentTargetOffset.X += x;
            currentTargetOffset.Y += y;
        }

        public int getRandomRange(int Upper)
        {
            // Returns 1 to Upper inclusive; Random.Next throws for a negative Upper.
            return myRandom.Next(Upper) + 1;
        }

        public float getRandomBetween(float start, float range)
        {
            // Returns a value in [start, start + range).
            float val = ((float)myRandom.NextDouble()) * range;
            return start + val;
        }

        private float getRandomFloat()
        {
            return (float)myRandom.NextDouble();
        }



        
        //state switcher
        private bool updateState(HeroStateData state, bool canEndState)
        {
            // Counts calls, advances one frame each time the count exceeds pauseCounter, and
            // returns true once a one-shot clip has sat on its end frame until frameHold runs out.
            bool doStateSwitch = false;

            bool isNewFrame = false;

            state.counter++;
            // Overrides the clip's own pauseCount, which the selection methods copied earlier, so
            // every clip runs at the adjPauseCount pace.
            state.pauseCounter = adjPauseCount;

            if (state.counter > state.pauseCounter)
            {
                isNewFrame = true;

                state.counter = 0;
                state.currentFrame = getCurrentFrame(state.currentFrame, state.endFrame, state.startFrame, state.isLoop, state.isPingPong, state.isPingPongDown, state.isReverseFrame);
                // Frames elapsed since the clip's first frame.
                state.counterSyncNewClip = state.currentFrame - state.startFrame;
                //reverse currentframe counting
                if (state.isPingPong)
                    if (state.currentFrame == state.startFrame && state.isPingPongDown) state.isPingPongDown = false;
                    else if (state.currentFrame == state.endFrame && !state.isPingPongDown) state.isPingPongDown = true;


                // Looping and ping-pong clips never report an end.
                if (state.currentFrame == state.endFrame)
                {
                    if (state.isLoop || state.isPingPong)
                    {
                    }
                    else
                    {
                        frameHold--;
                        if (frameHold <= 0)
                        {
                            frameHold = 0;
                            doStateSwitch = true;
                            // Only the main clip clears the movement lock.
                            if (canEndState)
                            {
                                isMovingLocked = false;
                            }
                        }
                    }
                }

            }

            if(isNewFrame)
            {
                //other clips update
                foreach (HeroStateData.playOtherClip poc in state.playOtherClipList)
                {
                    // Attached clips run on the parent's frame, offset by their own start. They
                    // play only between playOnFrame and their end frame.
                    poc.currentFrame = state.currentFrame - poc.startFrame;
                    if (poc.currentFrame < poc.playOnFrame) poc.isNotPlaying = true;
                    else if (poc.currentFrame + poc.startFrame > poc.endFrame)
                        poc.isNotPlaying = true;
                    else
                    {
                        poc.isNotPlaying = false;
                    }

                }
                //per frame attributes
                if (state.frameOffsetPositionList.Count > 0)
                {
                    // Position offsets are applied once, on entering the listed frame; one flagged
                    // for bounce also jolts the camera by up to 75 px horizontally and 35 px
                    // vertically.
                    foreach (HeroStateData.perFramePositionOffset pfpo in state.frameOffsetPositionList)
                        if (pfpo.frameId == state.currentFrame)
                        {
                            basePosition += pfpo.offsetPosition;
                            if (pfpo.isCameraBounce) bounceCameraFromMyMovement(35, 75);
                        }
                }

            }




            return doStateSwitch;
        }

        /// <summary>
        /// Like selectCurrentStateData, but it looks up the state by clip id and returns the stored
        /// stateData entry, reinitialised. It returns a fresh empty state when nothing matches.
        /// </summary>
        private HeroStateData selectCurrentStateByClipId(int clipId)
        {
            // This local stays 0.
            int frameOffset = 0;

            foreach (HeroStateData hsd in stateData)
            {
                if (hsd.clipId == clipId)
                    foreach (Display2dTexture tex in masterCollection.displayLibrary.textureClipsList)
                        foreach (DisplayDataClips dc in tex.clips)
                            if (dc.uniqueClipId == hsd.clipId)
                            {
                                hsd.startFrame = dc.startFrameNumber;
                                hsd.endFrame = dc.endFrameNumber;
                                hsd.counter = 0;
                                if (hsd.isSyncPreviousClip)
                                    hsd.currentFrame = dc.startFrameNumber + frameOffset;
                                else hsd.currentFrame = dc.startFrameNumber;
                                hsd.pauseCounter = dc.pauseCount;
                                hsd.isFrameAnimated = dc.isFrameAnimated;
                                hsd.isLoop = dc.isLoop;
                                hsd.isPingPong = dc.isPingPongRandom;
                                hsd.isPingPongDown = dc.isPingPongDown;
                                // Stores the draw position at selection time; overlays are drawn
                                // there even if the hero moves later.
                                hsd.position = basePosition + dc.position;
                                currentClip = dc;


                                // The reverse flag is only ever set here, never cleared.
                                if (hsd.endFrame < hsd.startFrame)
                                    hsd.isReverseFrame = true;


                                // Queues a visual effect at the hero position plus the state's
                                // effect offset whenever a state with an effect is selected.
                                if (hsd.hasEffect)
                                {
                                    Game1.effectListData eld = new Game1.effectListData();
                                    eld.position = basePosition + hsd.effectPosition;
                                    eld.effectType = hsd.effectType;
                                    effectList.Add(eld);
                                }

                                return hsd;
                            }
            }

            return new HeroStateData();
        }

        

        private aimDirection getDirection(Vector2 target)
        {
            // Left when the hero is more than 75 px right of the target, Right when less than 20
            // px right of it. For a target at 500, X above 575 is Left, below 520 is Right, and
            // 520 to 575 is Center.
            if (basePosition.X > target.X + 75) return aimDirection.Left;

            else if (basePosition.X < target.X + 20) return aimDirection.Right;

            else return aimDirection.Center;
        }



            /// <summary>
            /// Loads every stateData entry with this id from its matching clip: frame range, pace,
            /// loop mode and position. The frame restarts at startFrameNumber, and currentClip ends
            /// up as that clip. The break ends only the scan of the current texture's clips.
            /// </summary>
            private void selectCurrentStateData(int stateId)
        {

            frameOffset = 0;

            foreach (HeroStateData hsd in stateData)
            {
                if (hsd.stateId == stateId)
                    foreach (Display2dTexture tex in masterCollection.displayLibrary.textureClipsList)
                        foreach (DisplayDataClips dc in tex.clips)
                            if (dc.uniqueClipId == hsd.clipId)
                            {
                                hsd.startFrame = dc.startFrameNumber;
                                hsd.endFrame = dc.endFrameNumber;
                                hsd.counter = 0;
                                if (hsd.isSyncPreviousClip)
                                    hsd.currentFrame = dc.startFrameNumber + frameOffset;
                                else hsd.currentFrame = dc.startFrameNumber;
                                hsd.pauseCounter = dc.pauseCount;
                                hsd.isFrameAnimated = dc.isFrameAnimated;
                                hsd.isLoop = dc.isLoop;
                                hsd.isPingPong = dc.isPingPongRandom;
                                hsd.isPingPongDown = dc.isPingPongDown;
                                hsd.position = basePosition + dc.position;
                                currentClip = dc;
                                

                                if (hsd.endFrame < hsd.startFrame)
                                    hsd.isReverseFrame = true;


                                if (hsd.hasEffect)
                                {
                                    Game1.effectListData eld = new Game1.effectListData();
                                    eld.position = basePosition + hsd.effectPosition;
                                    eld.effectType = hsd.effectType;
                                    effectList.Add(eld);
                                }

                                break;
                            }
            }
        }


        /// <summary>
        /// The main clip is drawn at the hero's current position plus the clip's offset, with the
        /// hero scale, at depth 0.6 plus the clip's depth offset.
        /// </summary>
        private void setDisplay(SpriteDisplayDataManager spriteDM, HeroStateData state)
        {

            if (masterCollection.displayLibrary.getClip(state.clipId, out currentClip))
            {
                d = spriteDM.getNextAvailableDisplay();
                d.baseImageName = currentClip.baseImageName;
                d.currentFrame = state.currentFrame;
                d.position = basePosition + currentClip.position;
                d.textureName = currentClip.myTextureMapName;
                d.myColor = currentClip.myColor;
                d.rotation = currentClip.rotation;
                d.origin = currentClip.origin;
                d.scale = scale;
                d.depth = 0.6f + currentClip.depthOffset;
            }

        }

        /// <summary>
        /// Overlays use the position stored when they were selected and the hero scale.
        /// </summary>
        private void setDisplayIndependent(SpriteDisplayDataManager spriteDM, HeroStateData state)
        {

            if (masterCollection.displayLibrary.getClip(state.clipId, out currentClip))
            {
                d = spriteDM.getNextAvailableDisplay();
                d.baseImageName = currentClip.baseImageName;
                d.currentFrame = state.currentFrame;
                d.position = state.position;
                d.textureName = currentClip.myTextureMapName;
                d.myColor = currentClip.myColor;
                d.rotation = currentClip.rotation;
                d.origin = currentClip.origin;
                d.scale = scale;
                d.depth = 0.6f + currentClip.depthOffset;
            }


        }

        /// <summary>
        /// Blood uses the clip's own position, frame and scale rather than the hero's, the faded
        /// colour, and a depth base of 0.8.
        /// </summary>
        private void setDisplayBoodEffects(SpriteDisplayDataManager spriteDM, int clipId, Color color)
        {
            if (masterCollection.displayLibrary.getClip(clipId, out currentClip))
            {
                d = spriteDM.getNextAvailableDisplay();
                d.baseImageName = currentClip.baseImageName;
                d.currentFrame = currentClip.currentFrameNumber;
                d.position = currentClip.position;
                d.textureName = currentClip.myTextureMapName;
                d.myColor = color;
                d.rotation = currentClip.rotation;
                d.origin = currentClip.origin;
                d.scale = currentClip.scale;
                d.depth = 0.8f + currentClip.depthOffset;
            }
        }

        private Vector2 getFrameAdjustment(int currentFrame, DisplayDataGameVersion d)
        {
            return Vector2.Zero;
        }
    }
}
