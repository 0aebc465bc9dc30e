/*
 * Keeps an enemy's states, the one state that plays and a list of overlays, each overlay with its
 * own copy of a state. States are built by addEnemyStateData and must be put into stateData by the
 * caller before getState, selectCurrentStateData, changeDisplayTime or addRectangle can find them.
 * Each frame, updateState steps a state's frames, and changeStateDetailsIndepent does the same for
 * an overlay. setDisplay and setDisplayOverRide then take slots from the SpriteDisplayDataManager
 * pool and fill them with the clip's sheet, frame, position and depth. Overlays that have played
 * through are listed in deleteIndependentStateData, which this class fills but does not read.
 */
using System;
using System.Collections.Generic;
using GenericActionGameDisplay.Data;
using Microsoft.Xna.Framework;

namespace GenericActionGameDisplay
{
    /// <summary>
    /// What every enemy shares: its states and the one it plays, overlays (muzzle flashes, impacts,
    /// shields) that play beside it, and the display slots it fills each frame.
    /// </summary>
    public class EnemyDisplayManagerBase
    {
        public enum positionEnum { BG, FG }

        /// <summary>
        /// An overlay: a copy of a state played at its own position and depth (at the enemy when the
        /// position is zero).
        /// </summary>
        public class EnemeyStateDataOverride
        {
            public EnemyStateData stateData = new EnemyStateData();
            public Vector2 overRidePosition = Vector2.Zero;
            public float depthOffset = 0;
            public int instandId = -1;
        }

        /// <summary>
        /// Clips are looked up by id through displayLibrary.getClip. A state whose clip is not
        /// found is never drawn.
        /// </summary>
        public DisplayDataMasterCollection masterCollection = new DisplayDataMasterCollection();
        public List<EnemyStateData> stateData = new List<EnemyStateData>();
        /// <summary>
        /// Starts as a blank state that is not in stateData, until selectCurrentStateData picks a
        /// real one.
        /// </summary>
        public EnemyStateData currentStateData = new EnemyStateData();
        public DisplayDataClips currentClip = new DisplayDataClips();
        public List<EnemeyStateDataOverride> independentStateData = new List<EnemeyStateDataOverride>();
        public List<EnemeyStateDataOverride> deleteIndependentStateData = new List<EnemeyStateDataOverride>();

        public int instanceId = 0;
        public Vector2 basePosition = Vector2.Zero;
        /// <summary>
        /// The drawn depth is baseDepthOffset + depthOffset + the clip's own depthOffset. For
        /// example, .2 + 0 + .05 gives .25.
        /// </summary>
        public float depthOffset = 0;
        public float baseDepthOffset = .2f;
        public float deadDepthOffset = .16f;

        /// <summary>
        /// Scratch fields reused by every call. The clip found last is also copied to currentClip
        /// by setDisplay.
        /// </summary>
        private DisplayDataGameVersion d;
        private DisplayDataClips clip;

        /// <summary>
        /// Builds a state but does not add it to stateData. When endFrame is below startFrame, the
        /// state counts down: start 8 and end 3 plays 8, 7, …, 3.
        /// </summary>
        public EnemyStateData addEnemyStateData(int clipId, int stateId, int nextStateId, int deathStateId, int dizzyStateId,
            int shieldDownStateId, int fireShotId, bool isLoop, int startFrame, int endFrame, bool isPingPong)
        {
            EnemyStateData s = new EnemyStateData();
            s.clipId = clipId;
            s.stateId = stateId;
            s.nextStateId = nextStateId;
            s.deathStateId = deathStateId;
            s.dizzyStateId = dizzyStateId;
            s.shieldDownStateId = shieldDownStateId;
            s.fireShotId = fireShotId;
            s.isLoop = isLoop;
            s.startFrame = startFrame;
            s.endFrame = endFrame;
            s.currentFrame = startFrame;
            s.isPingPong = isPingPong;
            s.isReverseFrame = endFrame < startFrame;
            return s;
        }

        /// <summary>
        /// Adds a hit area to every state that plays this clip.
        /// </summary>
        public void addRectangle(int clipId, Rectangle rect, EnemyStateData.targetRectangles.targetType target)
        {
            // Only states already in stateData get the area, so states must be added first. Each
            // state with this clip gets its own entry.
            foreach (EnemyStateData s in stateData)
            {
                if (s.clipId != clipId) continue;
                EnemyStateData.targetRectangles t = new EnemyStateData.targetRectangles();
                t.rect = rect;
                t.target = target;
                s.targetHitRectangles.Add(t);
            }
        }

        public void changeDisplayTime(int stateId, TimeSpan time)
        {
            // Only the first state with this id is changed. An unknown id does nothing.
            EnemyStateData s = getState(stateId);
            if (s != null) s.displayTime = time;
        }

        public void addBaseData(int id, Vector2 position, float depth, float baseDepth, float deadDepth)
        {
            instanceId = id;
            basePosition = position;
            depthOffset = depth;
            baseDepthOffset = baseDepth;
            deadDepthOffset = deadDepth;
        }

        /// <summary>
        /// Starts the state from its first frame; an unknown id keeps the state that plays.
        /// </summary>
        public void selectCurrentStateData(int stateId)
        {
            // The state is restarted before it becomes current, so a state picked again plays from
            // its first frame rather than from where it stopped.
            EnemyStateData s = getState(stateId);
            if (s == null) return;
            restart(s);
            currentStateData = s;
            masterCollection.displayLibrary.getClip(s.clipId, out currentClip);
        }

        public void selectCurrentStateDataIndependent(int stateId, Vector2 position, float depth, int id)
        {
            EnemyStateData s = getState(stateId);
            if (s == null) return;
            EnemeyStateDataOverride o = new EnemeyStateDataOverride();
            // Copying through addEnemyStateData gives the overlay its own frame and progress,
            // starting at startFrame. The copy's hit areas stay empty, and displayTime and
            // waitCounter must be copied by hand because that method does not take them.
            o.stateData = addEnemyStateData(s.clipId, s.stateId, s.nextStateId, s.deathStateId, s.dizzyStateId,
                s.shieldDownStateId, s.fireShotId, s.isLoop, s.startFrame, s.endFrame, s.isPingPong);
            o.stateData.displayTime = s.displayTime;
            o.stateData.waitCounter = s.waitCounter;
            o.overRidePosition = position;
            o.depthOffset = depth;
            o.instandId = id;
            independentStateData.Add(o);
        }

        public int getCurrentFrameIndependent(int stateId, int id)
        {
            // Gives the frame of the first overlay with both this state and this id, or -1 when
            // there is none.
            foreach (EnemeyStateDataOverride o in independentStateData)
                if (o.stateData.stateId == stateId && o.instandId == id) return o.stateData.currentFrame;
            return -1;
        }

        /// <summary>
        /// Steps an overlay; one that has played through is marked for deletion.
        /// </summary>
        public void changeStateDetailsIndepent(EnemeyStateDataOverride o, GameTime gameTime)
        {
            if (updateState(o.stateData, false, gameTime)) deleteIndependentStateData.Add(o);
        }

        /// <summary>
        /// Moves the state on by the frames its display time allows; true when a clip that neither
        /// loops nor ping-pongs has shown its last frame.
        /// </summary>
        public bool updateState(EnemyStateData state, bool canEndState, GameTime gameTime)
        {
            // Adds the fraction of a frame interval that has passed. With 66 ms per frame and 16.7
            // ms frames, that is about .25 a call, so the frame steps on the fourth call. The
            // reset drops any leftover, and at most one frame is stepped per call. A zero
            // displayTime gives an infinite or NaN quotient, neither below 1, so the state then
            // steps every call.
            state.frameProgress += gameTime.ElapsedGameTime.TotalMilliseconds / state.displayTime.TotalMilliseconds;
            if (state.frameProgress < 1) return false;
            state.frameProgress = 0;

            // The end is reported one interval after the last frame has been reached and shown.
            if (state.currentFrame == state.endFrame && !state.isLoop && !state.isPingPong) return true;

            int step = state.isReverseFrame ? -1 : 1;
            // Ping-pong flips direction at each end and never reports an end. With start 0 and end
            // 3 it plays 0, 1, 2, 3, 2, 1, 0, 1; with start 5 and end 2 (step -1) it plays 5, 4,
            // 3, 2, 3, 4, 5.
            if (state.isPingPong)
            {
                if (state.currentFrame == state.endFrame) state.isPingPongDown = true;
                else if (state.currentFrame == state.startFrame) state.isPingPongDown = false;
                state.currentFrame += state.isPingPongDown ? -step : step;
            }
            else if (state.isLoop && state.currentFrame == state.endFrame) state.currentFrame = state.startFrame;
            else state.currentFrame += step;
            return false;
        }

        public void setDisplay(SpriteDisplayDataManager spriteDM, EnemyStateData state)
        {
            // When the clip is missing, nothing is drawn and currentClip keeps its old value.
            if (!masterCollection.displayLibrary.getClip(state.clipId, out clip)) return;
            currentClip = clip;
            addDisplay(spriteDM, clip, state.currentFrame, basePosition, baseDepthOffset + depthOffset + clip.depthOffset);
        }

        public void setDisplayOverRide(SpriteDisplayDataManager spriteDM, EnemeyStateDataOverride o)
        {
            if (!masterCollection.displayLibrary.getClip(o.stateData.clipId, out clip)) return;
            // A zero override position means the overlay follows the enemy, so an overlay cannot
            // be pinned at (0,0) itself. A zero depth likewise means the enemy's depth plus .001,
            // which keeps the two from tying.
            Vector2 position = o.overRidePosition == Vector2.Zero ? basePosition : o.overRidePosition;
            float depth = o.depthOffset == 0 ? baseDepthOffset + depthOffset + clip.depthOffset + .001f : o.depthOffset;
            addDisplay(spriteDM, clip, o.stateData.currentFrame, position, depth);
        }

        private void addDisplay(SpriteDisplayDataManager spriteDM, DisplayDataClips displayClip, int frame, Vector2 position, float depth)
        {
            // Pool slots are reused and only isDisplayed is cleared between frames. Fields not set
            // here (alpha, origin, examId, spriteWidthOverride) keep whatever the slot held
            // before.
            d = spriteDM.getNextAvailableDisplay();
            d.baseImageName = displayClip.baseImageName;
            d.currentFrame = frame;
            d.textureName = displayClip.myTextureMapName;
            d.position = position - displayClip.origin;
            d.myColor = displayClip.myColor;
            d.rotation = displayClip.rotation;
            d.scale = displayClip.scale;
            d.depth = depth;
            d.objectType = DisplayDataGameVersion.ObjectTypeEnum.Enemy;
            d.objectId = instanceId;
        }

        private void restart(EnemyStateData s)
        {
            // Clears the progress and the ping-pong direction, so a replay starts cleanly from
            // startFrame.
            s.currentFrame = s.startFrame;
            s.frameProgress = 0;
            s.isPingPongDown = false;
            s.isReverseFrame = s.endFrame < s.startFrame;
        }

        private EnemyStateData getState(int stateId)
        {
            // A linear search that returns the first match on a duplicate id, or null when the id
            // is absent.
            foreach (EnemyStateData s in stateData)
                if (s.stateId == stateId) return s;
            return null;
        }
    }
}
