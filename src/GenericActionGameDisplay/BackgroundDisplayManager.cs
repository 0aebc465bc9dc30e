/*
 * Drives the layered background clips of a scene once per frame: each BGStateData in stateData is
 * hit-tested, advanced and turned into sprite display entries. Outside code marks a state as shot
 * through testFiredAt or addDamageToDefaultBG, and the next changeState call applies that pending
 * damage, swaps to the damaged or flag-triggered clip, queues particle effects in effectList and
 * records wall-hit marks. String flags in variables link states, so one state's action can
 * activate another state's next clip. Cover objects take damage through addCoverDamage and add
 * animated effects drawn from coverDisplayList. The initial frame settings of active states are
 * only loaded on the first changeState after reset sets firstTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GenericActionGameDisplay;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Content;
using GenericActionGameDisplay.Data;


namespace GenericActionGameDisplay
{

    public class BackgroundDisplayManager
    {

     
        /// <summary>
        /// Offset added to each clip position when drawing in setDisplay and addTakeCoverImage; the
        /// hit tests below use clip positions without it.
        /// </summary>
        public Vector2 basePosition = new Vector2(0, 0);
        public bool isTransition = false;

        /// <summary>
        /// Clip library looked up by clip id for textures, frame ranges, positions and depths.
        /// </summary>
        public DisplayDataMasterCollection masterCollection = new DisplayDataMasterCollection();
        /// <summary>
        /// State being animated and drawn; updateCurrentState, setDisplay and addTakeCoverImage
        /// read this field rather than taking a parameter, and changeState and
        /// selectCurrentStateData both reassign it.
        /// </summary>
        private BGStateData currentStateData = new BGStateData();
        /// <summary>
        /// Out target of getClip calls and set by selectCurrentStateData, so its contents are
        /// whatever was looked up last.
        /// </summary>
        private Data.DisplayDataClips currentClip = new Data.DisplayDataClips();

        /// <summary>
        /// All background states of the area; the searches below return or act on the first match
        /// in list order.
        /// </summary>
        public List<BGStateData> stateData = new List<BGStateData>();
        private List<CoverDisplayFX> coverDisplayList = new List<CoverDisplayFX>();
        /// <summary>
        /// Bullet marks drawn every frame; addWallBlast trims the list once it passes 100 entries.
        /// </summary>
        private List<TargetWallHitData> WallHits = new List<TargetWallHitData>();

        /// <summary>
        /// Particle effects requested by state changes; this class only appends to the list.
        /// </summary>
        public List<Game1.effectListData> effectList = new List<Game1.effectListData>();

        /// <summary>
        /// Hold count for one-shot clips; updateCurrentState decrements it on each advance while a
        /// clip sits on its end frame and ends the cycle at zero.
        /// </summary>
        public int frameHold = 0;

        /// <summary>
        /// A sound name paired with a frame delay.
        /// </summary>
        private class DelaySFX
        {
            public int delayCount { get; set; }
            public string soundName { get; set; }
        }
        /// <summary>
        /// Filled by addWallBlast with a delay of 9.
        /// </summary>
        private List<DelaySFX> myDelaySFX = new List<DelaySFX>();
        private List<DelaySFX> removeDelaySFX = new List<DelaySFX>();


        /// <summary>
        /// Set by reset so the next changeState loads frame settings for all active states before
        /// animating.
        /// </summary>
        private bool firstTime = false;
        /// <summary>
        /// Named flags shared between states. checkForVariable matches exact strings, duplicates
        /// are allowed, and List.Remove takes out only the first copy.
        /// </summary>
        public List<string> variables = new List<string>();

        /// <summary>
        /// Frame counter for the alpha step of clip 550 in setDisplay.
        /// </summary>
        private int flickerPause = 0;

        /// <summary>
        /// When true, changeState draws clip 93 at depth 0.91 after all states.
        /// </summary>
        public bool takeCover = false;
        public int phoneVideoRefId = -1;
        /// <summary>
        /// Damage waiting for the cover state whose clipId equals coverId; addCoverDamage replaces
        /// it, so a second call before changeState overwrites the first rather than adding.
        /// </summary>
        private int pendingCoverDamage = 0;
        private int coverId = 0;
        /// <summary>
        /// Set to 509 or 517 when a cover is destroyed; this class never resets it.
        /// </summary>
        public int inActivateCoverId = -1;
        private Random myRandom = new Random();
        /// <summary>
        /// Reusable reference to the display slot handed out by spriteDM.getNextAvailableDisplay;
        /// each draw step overwrites it.
        /// </summary>
        DisplayDataGameVersion d = new DisplayDataGameVersion();
        /// <summary>
        /// Out target for getClip in the hit tests and wall-mark drawing.
        /// </summary>
        private Data.DisplayDataClips clip = new Data.DisplayDataClips();
        /// <summary>
        /// One bullet mark: where it landed and which clip to draw there.
        /// </summary>
        private class TargetWallHitData
        {
            public Vector2 targetPosition { get; set; }
            public int clipId { get; set; }
        }

        /// <summary>
        /// One cover effect animation. It runs from startFrame to endFrame and is then dropped, or,
        /// with pauseAtEnd, holds its last frame until reset clears the list.
        /// </summary>
        private class CoverDisplayFX
        {
            public string baseName { get; set; }
            public string textureName { get; set; }
            public Vector2 position { get; set; }
            public float depth { get; set; }
            public int startFrame { get; set; }
            public int endFrame { get; set; }
            public int currentFrame { get; set; }
            public int counter { get; set; }
            public bool isActive { get; set; }
            public bool pauseAtEnd { get; set; }

            /// <summary>
            /// New effects start active with a zero counter; addCoverDisplay fills in the rest.
            /// </summary>
            public CoverDisplayFX()
            {
                counter = 0;
                isActive = true;
                pauseAtEnd = false;
            }
        }
        public BackgroundDisplayManager()
        {
        }


        // ===============================================================================================================
        /// <summary>
        /// new or recycle game
        /// </summary>
        public void reset()
        {
            // Clears the marks and cover effects and arms the first-frame setup in changeState.
            firstTime = true;
            WallHits.Clear();
            coverDisplayList.Clear();
        }
        /// <summary>
        /// Stores the damage and the target cover id; changeState applies it when it reaches a
        /// state with that clipId and a damage animation, otherwise it stays pending.
        /// </summary>
        public void addCoverDamage(int totalDamage, int currentCoverId)
        {
            pendingCoverDamage = totalDamage;
            coverId = currentCoverId;
        }
        private System.Text.StringBuilder clipName = new System.Text.StringBuilder("", 43);
        /// <summary>
        /// Scratch values reused across calls; each method that uses p or testRectangle assigns
        /// them before reading.
        /// </summary>
        Rectangle testRectangle = Rectangle.Empty;
        Point p = Point.Zero;
        Rectangle r = Rectangle.Empty;

        /// <summary>
        /// Layer of a state; changeState skips BGVideo states, which checkForLoopingVideo reports
        /// instead.
        /// </summary>
        public enum baseStateEnum { BGBasic, MGBase, FGBasic, BGVideo };
        /// <summary>
        /// Returns 1..range inclusive, e.g. getRandom(100) gives 1..100, so "&gt; 90" holds for 10
        /// of the 100 values. Random.Next(0) returns 0, so range 0 yields 1; a negative range
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public int getRandom(int range)
        {
            return myRandom.Next(range) + 1;
        }
        /// <summary>
        /// Returns the clipId of the first active BGVideo state, or -1 when none is active.
        /// </summary>
        public int checkForLoopingVideo()
        {
            foreach (var state in stateData)
            {
                if (state.isActive && state.baseType == baseStateEnum.BGVideo)
                {
                    return state.clipId;
                }
            }
            return -1;
        }
        /// <summary>
        /// Clears isActive on every state with this clipId. Unlike deactivateStateByClipId, it does
        /// not stop at the first match and does not reload frame data.
        /// </summary>
        public void deActivateByClipId(int clipId)
        {
            foreach (var state in stateData)
            {
                if (state.clipId == clipId)
                {
                    state.isActive = false;
                }
            }
        }
        /// <summary>
        /// Deactivates every state whose variablePassedOnExam equals the given name.
        /// </summary>
        public void deActivateByVariable(string variable)
        {
            foreach (var state in stateData)
            {
                if (state.variablePassedOnExam == variable)
                {
                    state.isActive = false;
                }
            }
        }
        /// <summary>
        /// Sets the examine id on every state with this clipId, not only the first.
        /// </summary>
        public void changeExamId(int clipId, int newExamId)
        {
            foreach (var state in stateData)
            {
                if (state.clipId == clipId)
                {
                    state.examineDataID = newExamId;
                }
            }
        }

        /// <summary>
        /// Records a bullet mark and, with a one-in-ten chance, queues the sound with a 9-frame
        /// delay.
        /// </summary>
        public void addWallBlast(Vector2 position, int clipId, string SFX)
        {
            DelaySFX tempSFX = new DelaySFX();
            tempSFX.delayCount = 9;
            tempSFX.soundName = SFX;
            if (getRandom(100) > 90) myDelaySFX.Add(tempSFX);

            TargetWallHitData tempHit = new TargetWallHitData();
            tempHit.clipId = clipId;
            tempHit.targetPosition = position;
            WallHits.Add(tempHit);

            // Once the list reaches 101 entries, only entries 51 through 101 are kept, so the
            // newest 51 marks survive and the oldest 50 are dropped.
            if (WallHits.Count > 100)
            {
                int count = 0;
                List<TargetWallHitData> newList = new List<TargetWallHitData>();
                foreach (TargetWallHitData hit in WallHits)
                {
                    count++;
                    if (count > 50) newList.Add(hit);
                }
                WallHits = newList;
            }

        }

        /// <summary>
        /// Detaches the exam id from the first state that carries it by setting it to -1, and
        /// returns that state's variablePassedOnExam. It returns "" when no state matches; a
        /// repeated call moves on to the next state with the same id, if there is one.
        /// </summary>
        public string removeExamSearchId(int examId)
        {
            foreach (var state in stateData)
                if (state.examineDataID == examId)
                {
                    state.examineDataID = -1;
                    return state.variablePassedOnExam;
                }

            return "";
        }

        // =====================================================================================
        public void changeState(baseStateEnum currentStateFromInput, SpriteDisplayDataManager spriteDM, CurrentDisplayManagers.screenShakeData shake, SoundEffectsManager soundEM)
        {
            // set initial counts state when in a new area
            if (firstTime)
            {
                // selectCurrentStateData resets counter and currentFrame to the clip's start
                // values for each active non-video state; the loop below then reassigns
                // currentStateData for each state in turn.
                firstTime = false;
                foreach (BGStateData currState in stateData)
                {
                    if (currState.isActive && currState.baseType != baseStateEnum.BGVideo)
                    {
                        selectCurrentStateData(currState.clipId);
                    }
                }
            }

            // Active non-video states are damaged, switched and animated; every other state falls
            // to the else branch, which only revives GunFlash states.
            foreach (BGStateData currState in stateData)
            {
                if (currState.isActive && currState.baseType != baseStateEnum.BGVideo)
                {
                    // A displayable GunFlash state is checked when its counter reaches
                    // pauseCounter. If the flag is set, one copy is consumed and the state stays
                    // on; otherwise the state switches off.
                    if (currState.variableAction == "GunFlash" && currState.isDisplayAble)
                    {
                        if (currState.counter > currState.pauseCounter - 1)
                        {
                            if (checkForVariable(currState.variableAction))
                                variables.Remove("GunFlash");
                            else  // on off 
                                deactivateStateByClipId(currState.clipId);
                        }
                    }

                    // Must be set before changeStateDetails and setDisplay, which work on
                    // currentStateData. The activateStateByClipId calls below reassign it to the
                    // activated state, so the update and draw later in this iteration act on
                    // whichever state was selected last.
                    currentStateData = currState;
                    // Pending damage applies only to displayable states with a damage tag clip.
                    // Each such hit spawns smoke and a wall mark, but target-only states subtract
                    // the damage only when the point lies in a DamageSpecial rectangle.
                    if (currState.hasBeenShot && currState.isDisplayAble && currState.defaultDamageTagClipId != -1)
                    {
                        Game1.effectListData smokePlume = new Game1.effectListData();
                        smokePlume.effectType = Game1.StateEffectParticles.SmokePlume;
                        smokePlume.position = currState.targetPosition;
                        effectList.Add(smokePlume);

                        addWallBlast(currState.targetPosition, currState.defaultDamageTagClipId, currState.damageSFX);

                        if (currState.isTargetOnlyDamage)
                        {
                            if (checkSpecialDamage(currState, currState.targetPosition))
                                currState.damageThreshHold -= currState.pendingDamage;
                        }
                        else
                            currState.damageThreshHold -= currState.pendingDamage;

                        // Example: threshold 30 and pending damage 40 leave -10, so the state
                        // switches off and its damaged clip switches on. When damagedNextClipId
                        // equals clipId, hits keep leaving marks but the state never switches.
                        if (currState.damageThreshHold <= 0 && currState.clipId != currState.damagedNextClipId)
                        {
                            currState.isActive = false;
                            activateStateByClipId(currState.damagedNextClipId);
                            // "None" marks a state with no flag to raise.
                            if (currState.variableAction != "None") variables.Add(currState.variableAction);

                            if (currState.hasDamageEffect)
                            {
                                Game1.effectListData currentEffect = new Game1.effectListData();
                                currentEffect.position = currState.effectDamagePosition;
                                currentEffect.effectType = currState.effectType;
                                currentEffect.depth = currState.effectDamageDepth;
                                effectList.Add(currentEffect);
                            }
                        }
                        // Clearing both values applies a hit only once. testFiredAt overwrites
                        // pendingDamage, so when several hits land before this runs, only the last
                        // hit's damage counts.
                        currState.pendingDamage = 0;
                        currState.hasBeenShot = false;
                    }

                    // The flag is not removed here, so it stays set and every state with the same
                    // variableAction responds to it.
                    if (checkForVariable(currState.variableAction))
                    {
                        if (currState.variableActionNextClipId != -1)
                        {
                            currState.isActive = false;
                            activateStateByClipId(currState.variableActionNextClipId);
                            if (currState.hasDamageEffect && currState.isDisplayAble)
                            {
                                Game1.effectListData currentEffect = new Game1.effectListData();
                                currentEffect.position = currState.effectDamagePosition;
                                currentEffect.effectType = currState.effectType;
                                currentEffect.depth = currState.effectDamageDepth;
                                effectList.Add(currentEffect);
                            }
                            // "-1" means no sound for this switch.
                            if (currState.variableSFX != "-1")
                            {
                                    soundEM.addSFX(currState.variableSFX, SoundEffectsManager.soundData.soundEffectType.SFX, false);
                            }
                        }
                    }
                    // Adds one shake level, and the cover handlers may add more. damageAnimationId
                    // 1 and 2 pick the crate and glass handlers; any other id only shakes and
                    // leaves the damage pending.
                    if (currState.clipId == coverId && pendingCoverDamage > 0 && currState.hasDamageAnimation)
                    {
                        shake.currentShakeLevel += 1;
                        if (currState.damageAnimationId == 1) crateACOverDamage(currState, shake);
                        else if (currState.damageAnimationId==2) glassCoverDamage(currState, shake,soundEM);
                    }
                    // Only displayable states advance their animation and get a display slot.
                    if (currState.isDisplayAble)
                    {
                        changeStateDetails();
                        setDisplay(spriteDM);
                    }
                }
                else
                {
                    // An inactive GunFlash state comes back when its flag is set and consumes one
                    // copy of the flag. activateStateByClipId then reloads the clip's frame data,
                    // which also zeroes the counter.
                    if (currState.variableAction == "GunFlash")
                    {
                        if (checkForVariable(currState.variableAction))
                        {
                            currState.counter = 0;
                            variables.Remove("GunFlash");
                            activateStateByClipId(currState.clipId);
                        }
                    }
                }
            }
            // Marks, the cover image and cover effects are drawn after all states, every frame.
            addWallHitsDisplay(spriteDM);
            if (takeCover)
                addTakeCoverImage(spriteDM);
            CoverDamageUpdateDisplay(spriteDM);
        }
        /// <summary>
        /// Marks the first state flagged as the default damage clip, whether or not it is active.
        /// changeState applies the damage only if that state is active, displayable and has a
        /// damage tag clip.
        /// </summary>
        public void addDamageToDefaultBG(Vector2 targetPosition, int damage)
        {
            foreach (var state in stateData)
            {
                if (state.isDefaultDamageClip)
                {
                    state.targetPosition = targetPosition;
                    state.pendingDamage = damage;
                    state.hasBeenShot = true;
                    break;
                }
            }
        }
        /// <summary>
        /// Each effect holds its start frame for three calls and then advances one frame per call,
        /// since its counter is never reset. Example: frames 0..19 reach 19 on call 22, and on call
        /// 23 frame 20 passes the end, so the effect goes inactive, or with pauseAtEnd is clamped
        /// at 19.
        /// </summary>
        private void CoverDamageUpdateDisplay(SpriteDisplayDataManager spriteDM)
        {
            foreach (CoverDisplayFX cover in coverDisplayList)
            {
                cover.counter++;

                if (cover.counter > 3)
                    cover.currentFrame += 1;

                if (cover.currentFrame > cover.endFrame && !cover.pauseAtEnd)
                    cover.isActive = false;
                else if (cover.currentFrame > cover.endFrame)
                    cover.currentFrame = cover.endFrame;

                if (cover.isActive)
                {
                    d = spriteDM.getNextAvailableDisplay();
                    d.textureName = cover.textureName;
                    d.position = cover.position;
                    d.baseImageName = cover.baseName;
                    d.currentFrame = cover.currentFrame;
                    d.depth = cover.depth;

                    d.objectType = DisplayDataGameVersion.ObjectTypeEnum.Effect;
                }
            }
            // Only the first inactive effect is removed per call; the break ends the loop before
            // the modified list is enumerated again, which would throw InvalidOperationException.
            // Other inactive effects are not drawn and are removed on later calls.
            foreach (CoverDisplayFX cover in coverDisplayList)
            {
                if (!cover.isActive)
                {
                    coverDisplayList.Remove(cover);
                    break;
                }
            }
        }

        // ======================================================================================
        private void glassCoverDamage(BGStateData BG, CurrentDisplayManagers.screenShakeData shake, SoundEffectsManager soundEM)
        {
            // Pending cover damage is consumed here whichever branch runs.
            BG.damageThreshHold -= pendingCoverDamage;
            pendingCoverDamage = 0;
            int endFrame = 0;
            float depth = 0.51f;
            // BG.endFrame records how far the glass has broken, and only one stage is passed per
            // hit. Example: threshold 1200 hit for 800 leaves 400, but only the first stage runs
            // (endFrame 0 to 3). The next hit, however small, finds 400 < 700 with endFrame 3 and
            // moves to 6.
            if (BG.damageThreshHold < 1000 && BG.endFrame ==0)
            {
                shake.currentShakeLevel += 1;
                BG.endFrame = 3;
                soundEM.addSFX("GlassHitReverb", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                soundEM.addSFX("GlassBreaking", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                // Clip 509 takes its spark positions from one screen range; every other glass
                // cover clip uses another.
                if (BG.clipId == 509)
                    addCoverDisplay("LLGlassCorkSpark", "LowerLevelsCompressed", new Vector2(753 + getRandom(193), 292), depth, 0, 19, false);
                else
                    addCoverDisplay("LLGlassCorkSpark", "LowerLevelsCompressed", new Vector2(300 + getRandom(93), 347), depth, 0, 19, false);
            }
            else if (BG.damageThreshHold < 700 && BG.endFrame <= 3)
            {
                shake.currentShakeLevel += 1;
                BG.endFrame = 6;
                soundEM.addSFX("GlassHitReverb", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                if (BG.clipId == 509)
                    addCoverDisplay("LLGlassCorkSpark", "LowerLevelsCompressed", new Vector2(753 + getRandom(259), 292 + getRandom(233)), depth, 0, 19, false);
                else
                    addCoverDisplay("LLGlassCorkSpark", "LowerLevelsCompressed", new Vector2(106 + getRandom(287), 308 + getRandom(31)), depth, 0, 19, false);
            }
            else if (BG.damageThreshHold < 500 && BG.endFrame <= 6)
            {
                shake.currentShakeLevel += 2;
                BG.endFrame = 10;
                soundEM.addSFX("GlassHitReverb", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                soundEM.addSFX("GlassBreaking", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                if (BG.clipId == 509)
                    addCoverDisplay("LLGlassCorkSpark", "LowerLevelsCompressed", new Vector2(753 + getRandom(259), 292 + getRandom(233)), depth, 0, 19, false);
                else
                    addCoverDisplay("LLGlassCorkSpark", "LowerLevelsCompressed", new Vector2(106 + getRandom(287), 308 + getRandom(31)), depth, 0, 19, false);
            }
            else if (BG.damageThreshHold <= 0 && BG.endFrame <= 10)
            {
                shake.currentShakeLevel += 3;
                // Clamped so later hits stay at zero and fall to the last branch once endFrame is
                // 28.
                BG.damageThreshHold = 0;
                BG.endFrame = 28;
                soundEM.addSFX("GlassHitReverb", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                soundEM.addSFX("GlassCrashBig", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                if (BG.clipId == 509)
                {
                    // Debris is added with pauseAtEnd, so it stays on its last frame until reset.
                    inActivateCoverId = 509;
                    addCoverDisplay("LLGlassCorkSpark", "LowerLevelsCompressed", new Vector2(753 + getRandom(259), 292 + getRandom(233)), depth, 0, 19, false);
                    addCoverDisplay("LLGlassDebris", "LowerLevelsCompressed", new Vector2(519, 340), 0.71231f, 0, 19, true);
                }
                else
                {
                    inActivateCoverId = 517;
                    addCoverDisplay("LLGlassCorkSpark", "LowerLevelsCompressed", new Vector2(106 + getRandom(287), 308 + getRandom(31)), depth, 0, 19, false);
                    addCoverDisplay("LLGlassDebris", "LowerLevelsCompressed", new Vector2(-71, 340), 0.71231f, 0, 19, true);
                }
            }
            else
            {
                soundEM.addSFX("GlassHitReverb", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                if (BG.clipId == 509)
                    addCoverDisplay("LLGlassCorkSpark", "LowerLevelsCompressed", new Vector2(753 + getRandom(259), 292 + getRandom(233)), depth, 0, 19, false);
                else
                    addCoverDisplay("LLGlassCorkSpark", "LowerLevelsCompressed", new Vector2(106 + getRandom(287), 308 + getRandom(31)), depth, 0, 19, false);
            }

        }
        private void crateACOverDamage(BGStateData BG, CurrentDisplayManagers.screenShakeData shake)
        {
            // Pending damage is consumed before the stage is worked out.
            BG.damageThreshHold -= pendingCoverDamage;
            pendingCoverDamage = 0;
            int endFrame = 0;
            float depth = 0.301f;
  
            // Gives 2 frames for each of the marks 400, 300, 200 and 100 the threshold lies below,
            // and raises depth slightly on each pass. Example: threshold 250 passes 400 and 300
            // and stops at 200, so endFrame is 4 and depth 0.3013; a threshold of 400 or more
            // gives endFrame 0 and depth 0.3011.
            for (int i = 400; i > 0; i -= 100)
            {
                depth += 0.0001f;
                if (i <= BG.damageThreshHold)
                    break;
                endFrame += 2;
            }
            // A destroyed crate ends on frame 9 and reports cover 517.
            if (BG.damageThreshHold <= 0)
            {
                inActivateCoverId = 517;
                BG.damageThreshHold = 0;
                endFrame = 9;
            }
            // A cork-hit effect is added on every hit; box pieces and the larger shake only come
            // when the stage changes.
            addCoverDisplay("CorkHit", "RoomAEffects", new Vector2(369 + getRandom(95), 426 + getRandom(17)), depth, 2, 39, false);
            if (BG.endFrame != endFrame)
            {
                shake.currentShakeLevel += 2;
                addCoverDisplay("BoxPieces", "RoomAEffects", new Vector2(128 + getRandom(99), 478 + getRandom(20)), originOffsetForBoxes(), 3, 14, true);
            }
            pendingCoverDamage = 0;
            // The next animation runs from the previous stage's end frame to the new one;
            // pauseCounter 3 advances a frame every fourth update.
            BG.startFrame = BG.endFrame;
            BG.endFrame = endFrame;
            BG.pauseCounter = 3;

        }
        /// <summary>
        /// Each BoxPieces effect already in the list adds 0.0012 to the depth. Example: two
        /// existing ones give 0.30121 + 0.0024 = 0.30361, so stacked pieces get distinct depths.
        /// </summary>
        private float originOffsetForBoxes()
        {
            int countDisplay = 0;
            foreach (var cover in coverDisplayList)
                if (cover.baseName == "BoxPieces")
                    countDisplay++;

            float depth = 0.30121f + 0.0012f * countDisplay;

            return depth;

        }

        /// <summary>
        /// Draws clip 93 when the library has it. Its examId comes from currentStateData, which is
        /// whichever state was set last during changeState.
        /// </summary>
        private void addTakeCoverImage(SpriteDisplayDataManager spriteDM)
        {
            if (masterCollection.displayLibrary.getClip(93, out currentClip))
            {

                d = spriteDM.getNextAvailableDisplay();
                string  imageName = currentClip.baseImageName;
                d.textureName = currentClip.myTextureMapName;
                d.position = basePosition + currentClip.position;
                d.baseImageName = currentClip.baseImageName;
                d.currentFrame = currentClip.currentFrameNumber;
                d.myColor = currentClip.myColor;
                d.rotation = currentClip.rotation;
                d.origin = currentClip.origin;
                d.scale = currentClip.scale;
                d.depth = 0.91f;
                d.objectType = DisplayDataGameVersion.ObjectTypeEnum.BG;
                d.objectId = currentClip.uniqueClipId;

                d.examId = currentStateData.examineDataID;
            }
           
        }

        /// <summary>
        /// The hit point is truncated to whole pixels and tested only against DamageSpecial
        /// rectangles; XNA Rectangle.Contains includes the left and top edges but not the right and
        /// bottom.
        /// </summary>
        private bool checkSpecialDamage(BGStateData BG, Vector2 targetPosition)
        {
            Microsoft.Xna.Framework.Point tempPoint = Microsoft.Xna.Framework.Point.Zero;
            tempPoint.X = (int)targetPosition.X;
            tempPoint.Y = (int)targetPosition.Y;

            foreach (var item in BG.targetHitRectangles)
            {
                if (item.targetType == BGStateData.targetRectangles.targetTypeEnum.DamageSpecial)
                    if (item.rect.Contains(tempPoint))
                    {
                        return true;
                    }
            }
            return false;
        }
        /// <summary>
        /// Activates only the first state with this clipId and reloads its frame data, which also
        /// makes it currentStateData.
        /// </summary>
        private void activateStateByClipId(int clipId)
        {
            foreach (var state in stateData)
            {
                if (state.clipId == clipId)
                {
                    state.isActive = true;
                    selectCurrentStateData(state.clipId);
                    break;
                }
            }
        }
        /// <summary>
        /// Deactivates the first matching state and, like activation, reloads its frame data and
        /// makes it currentStateData.
        /// </summary>
        private void deactivateStateByClipId(int clipId)
        {
            foreach (var state in stateData)
            {
                if (state.clipId == clipId)
                {
                    state.isActive = false;
                    selectCurrentStateData(state.clipId);
                    break;
                }
            }
        }

        /// <summary>
        /// "None" never matches, even if that string were in variables.
        /// </summary>
        private bool checkForVariable(string variableName)
        {
            if (variableName == "None") return false;
            else
            {
                foreach (string var in variables)
                {
                    if (var == variableName) return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Advances currentStateData; the end-of-cycle result from updateCurrentState is not used.
        /// </summary>
        private void changeStateDetails()
        {
            if (updateCurrentState())
            {
            }
        }
        /// <summary>
        /// Takes max before min; callers pass endFrame then startFrame. Example: a loop over 5..8
        /// at frame 8 wraps to 5. Ping-pong clamps at max going up and at min going down, and any
        /// other clip clamps at max.
        /// </summary>
        private int getCurrentFrame(int current, int max, int min, bool isLoop, bool isPingPong, bool isPingPongDown)
        {
            int currentFrame = current;
            if (isLoop)
            {
                currentFrame += 1;
                if (currentFrame > max) currentFrame = min;
                return currentFrame;
            }
            else if (isPingPong && !isPingPongDown)
            {
                currentFrame += 1;
                if (currentFrame > max) currentFrame = max;
                return currentFrame;
            }
            else if (isPingPong && isPingPongDown)
            {
                currentFrame -= 1;
                if (currentFrame < min) currentFrame = min;
                return currentFrame;
            }
            currentFrame += 1;
            if (currentFrame > max) currentFrame = max;
            return currentFrame;
        }
        /// <summary>
        /// With pauseCounter p, the frame advances once every p + 1 calls. Example: p = 3 advances
        /// on every fourth call and resets the counter to 0.
        /// </summary>
        private bool updateCurrentState()
        {
            bool endCycle = false;

            currentStateData.counter += 1;
            if (currentStateData.counter > currentStateData.pauseCounter)
            {
                currentStateData.counter = 0;

                currentStateData.currentFrame = getCurrentFrame(currentStateData.currentFrame, currentStateData.endFrame, currentStateData.startFrame, currentStateData.isLoop, currentStateData.isPingPong, currentStateData.isPingPongDown);
                // A ping-pong clip turns around when it reaches either end frame.
                if (currentStateData.isPingPong && currentStateData.currentFrame == currentStateData.startFrame && currentStateData.isPingPongDown) currentStateData.isPingPongDown = false;
                else if (currentStateData.isPingPong && currentStateData.currentFrame == currentStateData.endFrame && !currentStateData.isPingPongDown) currentStateData.isPingPongDown = true;


                // A one-shot clip sits clamped on its end frame. Each further advance decrements
                // frameHold, and the cycle ends when frameHold reaches zero.
                if (currentStateData.currentFrame == currentStateData.endFrame)
                {
                    if (currentStateData.isLoop || currentStateData.isPingPong)
                    {
                    }
                    else
                    {
                        frameHold--;

                        if (frameHold <= 0)
                        {
                            frameHold = 0;
                            endCycle = true;
                        }
                    }
                }
            }
            // Linked clips run each frame, not only on advances, following the main frame less
            // their startFrame. Example: main frame 12 and startFrame 5 give 7; the clip plays
            // when 7 is at least playOnFrame and 12 is at or below its endFrame.
            foreach (var otherClip in currentStateData.playOtherClipList)
            {
                otherClip.currentFrame = currentStateData.currentFrame - otherClip.startFrame;

                if (otherClip.currentFrame < otherClip.playOnFrame)
                    otherClip.isNotPlaying = true;
                else if (otherClip.currentFrame + otherClip.startFrame > otherClip.endFrame)
                    otherClip.isNotPlaying = true;
                else
                {
                    otherClip.isNotPlaying = false;
                }
            }
            return endCycle;

        }
        /// <summary>
        /// Returns true on the first active state of the given layer that can be damaged and has a
        /// solid pixel under the point, and stores the damage on it for the next changeState.
        /// Compressed textures carry no pixel table, so they never register a hit.
        /// </summary>
        public bool testFiredAt(Vector2 targetPosition, List<TextureData> myCurrentTextures, int damage, baseStateEnum baseType, SpriteRectableDisplayManager spriteRDM)
        {
            p.X = (int)targetPosition.X;
            p.Y = (int)targetPosition.Y;

            pReset = p;

            foreach (var state in stateData)
            {
                if (state.isActive && state.baseType == baseType && state.damagedNextClipId != -1)
                {
                    masterCollection.displayLibrary.getClip(state.clipId, out clip);

                    // The pixel conversion below changes p, so each state starts again from the
                    // saved point.
                    p = pReset;

                    spriteRect = spriteRDM.getSpriteRectangle(clip.myTextureMapName, clip.baseImageName, clip.currentFrameNumber);

                    // The first check is only a bounding box, where the frame is drawn (position
                    // less the origin). After that, p is changed into pixel coordinates in the
                    // texture map, sprite rectangle offset plus origin, before the per-pixel alpha
                    // table is read. Only uncompressed textures carry that table.
                    if (TestForHitNonAlphaValueOnTexture(p, clip.position - clip.origin, spriteRect))
                    {
                        foreach (TextureData textureData in myCurrentTextures)
                        {
                            if (textureData.textureName == clip.myTextureMapName && !textureData.isCompressed)
                            {
                                p.X -= (int)clip.position.X;
                                p.Y -= (int)clip.position.Y;
                                pForTarget = new Vector2(p.X, p.Y);

                                p.X = p.X + (spriteRect.X + (int)clip.origin.X);
                                p.Y = p.Y + (spriteRect.Y + (int)clip.origin.Y);

                                // The table is indexed [x, y] in texture-map pixels; a true entry
                                // registers the hit.
                                if (textureData.containsAlpha[p.X,p.Y])
                                {
                                    state.targetPosition = targetPosition;
                                    state.pendingDamage = damage;
                                    state.hasBeenShot = true;
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns On for the first active snappable state whose rectangle contains the point,
        /// otherwise Not.
        /// </summary>
        public CurrentDisplayManagers.TargetDistance checkTargetAction(Vector2 currentLocation, SpriteRectableDisplayManager spriteRDM)
        {
            p.X = (int)currentLocation.X;
            p.Y = (int)currentLocation.Y;

            foreach (var state in stateData)
            {
                if (state.isActive && state.isActionSnappable)
                {
                    masterCollection.displayLibrary.getClip(state.clipId, out clip);

                    // When hit rectangles are present, only the first DamageSpecial rectangle is
                    // used. If there is none, the state is not a target.
                    if (state.targetHitRectangles.Count > 0)
                    {
                        testRectangle = Rectangle.Empty;
                        foreach (BGStateData.targetRectangles rect in state.targetHitRectangles)
                        {
                            if (rect.targetType == BGStateData.targetRectangles.targetTypeEnum.DamageSpecial)
                            {
                                testRectangle = rect.rect;
                                break;
                            }
                        }

                    }
                    else
                    {
                        // Without hit rectangles, the sprite's size is used with clip.position as
                        // its top left corner, with no origin subtracted as testFiredAt does.
                        testRectangle = spriteRDM.getSpriteRectangle(clip.myTextureMapName, clip.baseImageName, clip.currentFrameNumber);
                        testRectangle.X = (int)clip.position.X;
                        testRectangle.Y = (int)clip.position.Y;
                    }
                    if (testRectangle.Contains(p))
                    {
                        return CurrentDisplayManagers.TargetDistance.On;
                    }
                }
            }
            return CurrentDisplayManagers.TargetDistance.Not;
        }
        /// <summary>
        /// Returns the examine id of the first active state with one whose rectangle contains the
        /// point. tDistance becomes On or OnButDOnt according to isExploreSnappable, and stays Not
        /// when -1 is returned.
        /// </summary>
        public int checkTargetExamine(Vector2 currentLocation, out CurrentDisplayManagers.TargetDistance tDistance, SpriteRectableDisplayManager spriteRDM)
        {
            tDistance = CurrentDisplayManagers.TargetDistance.Not;

            testRectangle = Microsoft.Xna.Framework.Rectangle.Empty;
            p = Microsoft.Xna.Framework.Point.Zero;

            p.X = (int)currentLocation.X;
            p.Y = (int)currentLocation.Y;

            foreach (var state in stateData)
            {
                if (state.examineDataID != -1 && state.isActive)
                {
                    masterCollection.displayLibrary.getClip(state.clipId, out clip);

                    if (state.targetHitRectangles.Count > 0)
                    {
                        foreach (BGStateData.targetRectangles rect in state.targetHitRectangles)
                        {
                            if (rect.targetType == BGStateData.targetRectangles.targetTypeEnum.DamageSpecial)
                            {
                                testRectangle = rect.rect;
                                break;
                            }
                        }

                    }
                    else
                    {
                        // Unlike checkTargetAction, the sprite size comes from the state's
                        // animated frame rather than the clip's stored frame.
                        testRectangle = spriteRDM.getSpriteRectangle(clip.myTextureMapName, clip.baseImageName, state.currentFrame);
                        testRectangle.X = (int)clip.position.X;
                        testRectangle.Y = (int)clip.position.Y;
                    }

                    if (testRectangle.Contains(p))
                    {
                        if (state.isExploreSnappable) tDistance = CurrentDisplayManagers.TargetDistance.On;
                        else tDistance = CurrentDisplayManagers.TargetDistance.OnButDOnt;
                        return state.examineDataID;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Keeps the sprite rectangle's size but moves it to basePosition. The parameters shadow
        /// the fields p, basePosition and r, and the Rectangle is a struct copy, so no field
        /// changes.
        /// </summary>
        private bool TestForHitNonAlphaValueOnTexture(Microsoft.Xna.Framework.Point p, Vector2 basePosition, Rectangle r)
        {
            r.X = (int)basePosition.X;
            r.Y = (int)basePosition.Y;

            return r.Contains(p);
        }

        /// <summary>
        /// For each matching state, copies the clip's frame range, timing and play mode, and makes
        /// that state and clip current. The break only leaves the inner loop, so every texture list
        /// is still scanned and a later duplicate id would win. isPingPong is taken from
        /// isPingPongRandom.
        /// </summary>
        private void selectCurrentStateData(int clipId)
        {
            foreach (var state in stateData)
                if (state.clipId == clipId)
                {

                foreach (var texture in masterCollection.displayLibrary.textureClipsList)
                   {
                       foreach (Data.DisplayDataClips clip in texture.clips)
                          if (clip.uniqueClipId == state.clipId)
                          {
                              state.startFrame = clip.startFrameNumber;
                              state.endFrame = clip.endFrameNumber;
                              state.counter = 0;
                              state.currentFrame = clip.startFrameNumber;
                              state.pauseCounter = clip.pauseCount;
                              state.isLoop = clip.isLoop;
                              state.isPingPong = clip.isPingPongRandom;
                              state.isPingPongDown = clip.isPingPongDown;
                              currentClip = clip;
                              currentStateData = state;
                              break;
                          }


                   }
                }
        }
        /// <summary>
        /// Queues one cover effect starting at startFrame; CoverDamageUpdateDisplay animates it
        /// from the next frame on.
        /// </summary>
        private void addCoverDisplay(string baseName, string textureName, Vector2 position, float depth, int startFrame, int endFrame, bool pauseAtEnd)
        {
            CoverDisplayFX cover = new CoverDisplayFX();
            cover.baseName = baseName;
            cover.textureName = textureName;
            cover.startFrame = startFrame;
            cover.currentFrame = startFrame;
            cover.endFrame = endFrame;
            cover.position = position;
            cover.depth = depth;
            cover.pauseAtEnd = pauseAtEnd;
            coverDisplayList.Add(cover);

        }


        /// <summary>
        /// Each mark adds 0.001 to its depth over the last, so the third mark gets +0.003 and 100
        /// marks reach +0.1 on top of the clip's own depth. Marks always show frame 0.
        /// </summary>
        private void addWallHitsDisplay(SpriteDisplayDataManager spriteDM)
        {
            if (WallHits.Count > 0)
            {
                float hitDepth = 0f;
                foreach (var hit in WallHits)
                {
                    masterCollection.displayLibrary.getClip(hit.clipId, out clip);

                    hitDepth += 0.001f;
                    d = spriteDM.getNextAvailableDisplay();
                    d.textureName = masterCollection.displayLibrary.getTextureByClipId(hit.clipId);
                    d.position = hit.targetPosition;
                    d.depth = clip.depthOffset + clip.depth + hitDepth;
                    d.scale = clip.scale;
                    d.origin = clip.origin;
                    d.baseImageName = clip.baseImageName;
                    d.currentFrame = 0;
                }
            }
        }
        /// <summary>
        /// Draws the current state at its animated frame, offset by basePosition, with its depth
        /// taken from depthOffset alone.
        /// </summary>
        private void setDisplay(SpriteDisplayDataManager spriteDM)
        {
            if (masterCollection.displayLibrary.getClip(currentStateData.clipId, out currentClip))
            {
                d = spriteDM.getNextAvailableDisplay();

                d.isDisplayed = true;
                d.baseImageName = currentClip.baseImageName;
                d.currentFrame = currentStateData.currentFrame;
                d.textureName = currentClip.myTextureMapName;
                d.position = basePosition + currentClip.position;
                // Every 13th call raises clip 550's alpha by 5. In C#'s default unchecked context
                // the byte wraps past 255, e.g. 255 + 5 gives 4, and anything under 50 is reset to
                // 200.
                if (currentStateData.clipId == 550)
                {
                    flickerPause++;
                    if (flickerPause > 12)
                    {
                        currentClip.myColor.A += 5;
                        if (currentClip.myColor.A < 50) currentClip.myColor.A = 200;
                        flickerPause = 0;
                    }
                }
                d.myColor = currentClip.myColor;
                d.rotation = currentClip.rotation;
                d.origin = currentClip.origin;
                d.scale = currentClip.scale;
                d.depth = currentClip.depthOffset;
                d.objectType = DisplayDataGameVersion.ObjectTypeEnum.BG;
                d.objectId = currentClip.uniqueClipId;
               

                d.examId = currentStateData.examineDataID;
            }
        }
        private bool debugTest = false;
        /// <summary>
        /// Holds the fired-at point so testFiredAt can restore p for each state.
        /// </summary>
        private Microsoft.Xna.Framework.Point pReset = new Microsoft.Xna.Framework.Point();
        private Vector2 pForTarget = Vector2.Zero;
        /// <summary>
        /// Sprite frame rectangle from the texture map, reused by testFiredAt for the bounding test
        /// and pixel offsets.
        /// </summary>
        private Rectangle spriteRect = Rectangle.Empty;
    }
}
