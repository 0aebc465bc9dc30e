/*
 * Holds the settings for one displayed clip as public fields with defaults: texture names,
 * placement, scale, rotation, alpha, color, depth, frame range and looping flags; it has no
 * behaviour of its own.
 */
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GenericActionGameDisplay.Data
{
    public class DisplayDataClips
    {
        public string baseImageName;

        public string clipName = "";
        public int uniqueClipId = 0;

        public Vector2 position = Vector2.Zero;

        public float scale = 1f;
        public float rotation = 0f;
        /// <summary>
        /// A byte keeps alpha within 0 to 255, and the default 255 is the top of that range.
        /// </summary>
        public byte alpha = 255;

        // random useful variable
        public float depth = .5f;


        public Vector2 origin = Vector2.Zero;
        public Color myColor = Color.White;
        public string myTextureMapName = "";

        public int currentFrameNumber = 0;
        public int startFrameNumber = 0;
        public int endFrameNumber = 0;
        public int targetFrame = 0;

        public bool isFrameAnimated = false;
        
        public int pauseCount = 3;
        public int originalPauseCount = 0;

        public bool isDisplayed = true;

        public bool isPingPongRandom = false;

        public bool isLoop = false;
        public float depthOffset = 0;
    
        public bool isPingPongDown = false;
        
        /// <summary>
        /// Empty, so a new instance carries only the field initializer defaults above.
        /// </summary>
        public DisplayDataClips()
        {
            
        }
    }
}
