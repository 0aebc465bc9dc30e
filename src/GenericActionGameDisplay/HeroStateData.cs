/*
 * Holds the data for one hero animation state: a clip and frame range, looping, ping-pong and
 * reverse flags, counters, a position, an optional particle effect, and two lists of extra
 * per-frame data. The class and both nested classes only store values and have no methods. Any
 * consistency between fields, such as startFrame not exceeding endFrame, must be kept by the code
 * that fills and reads them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

using Particles2DPipelineSample;
using GenericActionGameDisplay.Data;


namespace GenericActionGameDisplay
{
    public class HeroStateData
    {
        public int stateId = 0;
        public int nextStateId = 0;
        public int clipId = 0;

        /// <summary>
        /// Both lists start empty rather than null, so entries can be added at once.
        /// </summary>
        public List<playOtherClip> playOtherClipList = new List<playOtherClip>();
        public List<perFramePositionOffset> frameOffsetPositionList = new List<perFramePositionOffset>();

        public int startFrame = 0;
        public int endFrame = 0;
        public int currentFrame = 0;
        /// <summary>
        /// These counters are public, mutable and start at 0 like the frame fields; nothing in this
        /// class resets them.
        /// </summary>
        public int counter = 0;
        public int pauseCounter = 0;
        public int counterSyncNewClip = 0;
        public Vector2 position = Vector2.Zero;

        public bool isFrameAnimated = false;
        public bool isLoop = false;
        public bool isPingPong = false;
        public bool isPingPongDown = false;
        public bool hasEffect = false;
        public bool isReverseFrame = false;
        public bool isSyncPreviousClip = false;

        public int waitCounter = 0;

        public Vector2 effectPosition = Vector2.Zero;
        /// <summary>
        /// Defaults to Explosions even while hasEffect is false.
        /// </summary>
        public Game1.StateEffectParticles effectType = Game1.StateEffectParticles.Explosions;

        /// <summary>
        /// Describes another clip with its own frame range, counters and looping flags; each
        /// property reads and writes its backing field without checks, so any value is stored as
        /// given.
        /// </summary>
        public class playOtherClip
        {
            private int _clipId = 0;
            private int _playOnFrame = 0;
            /// <summary>
            /// Starts true, unlike every other boolean in this class.
            /// </summary>
            private bool _isNotPlaying = true;
            private int _startFrame = 0;
            private int _endFrame = 0;
            private int _currentFrame = 0;
            private int _counter = 0;
            private int _pauseCounter = 0;
            private bool _isFrameAnimated = false;
            private bool _isLoop = false;
            private bool _isPingPong = false;
            private bool _isPingPongDown = false;
            private float _depthOffset = 0.0f;

            public int clipId
            {
                get { return _clipId; }
                set { _clipId = value; }

            }
            public int playOnFrame
            {
                get { return _playOnFrame; }
                set { _playOnFrame = value; }
            }

            public bool isNotPlaying
            {
                get { return _isNotPlaying; }
                set { _isNotPlaying = value; }
            }

            public int startFrame
            {
                get { return _startFrame; }
                set { _startFrame = value; }
            }

            public int endFrame
            {
                get { return _endFrame; }
                set { _endFrame = value; }
            }

            public int currentFrame
            {
                get { return _currentFrame; }
                set { _currentFrame = value; }
            }

            public int counter
            {
                get { return _counter; }
                set { _counter = value; }
            }

            public int pauseCounter
            {
                get { return _pauseCounter; }
                set { _pauseCounter = value; }
            }

            public bool isFrameAnimated
            {
                get { return _isFrameAnimated; }
                set { _isFrameAnimated = value; }
            }

            public bool isLoop
            {
                get { return _isLoop; }
                set { _isLoop = value; }
            }

            public bool isPingPong
            {
                get { return _isPingPong; }
                set { _isPingPong = value; }
            }

            public bool isPingPongDown
            {
                get { return _isPingPongDown; }
                set { _isPingPongDown = value; }
            }
            public float depthOffset
            {
                get { return _depthOffset; }
                set { _depthOffset = value; }
            }
        }

        /// <summary>
        /// Pairs a frame id with a position offset and a bounce flag, which default to 0, the zero
        /// vector and false.
        /// </summary>
        public class perFramePositionOffset
        {
            private int _frameId = 0;
            private Vector2 _offsetPosition = Vector2.Zero;
            private bool _isCameraBounce = false;

            public int frameId
            {
                get { return _frameId; }
                set { _frameId = value; }

            }
            public Vector2 offsetPosition
            {
                get { return _offsetPosition; }
                set { _offsetPosition = value; }
            }

            public bool isCameraBounce
            {
                get { return _isCameraBounce; }
                set { _isCameraBounce = value; }
            }
        }
    }

}
