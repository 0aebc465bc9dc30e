using Microsoft.Xna.Framework;

namespace GenericActionGameDisplay
{
    /// <summary>
    /// One display slot: a sprite of a texture (by sheet name and frame) to draw this frame.
    /// </summary>
    public class DisplayDataGameVersion
    {
        public enum ObjectTypeEnum { Effect, BG, Enemy, Hero }

        public Vector2 position = Vector2.Zero;
        public string textureName = "";
        public string baseImageName = "";
        public int currentFrame = 0;
        public float depth = .5f;
        public float scale = 1;
        public float rotation = 0;
        public int alpha = 255;
        public Vector2 origin = Vector2.Zero;
        public Color myColor = Color.White;
        public ObjectTypeEnum objectType = ObjectTypeEnum.Effect;
        public int objectId = -1;
        public int examId = -1;
        public int spriteWidthOverride = 0;
        public bool isDisplayed = false;
    }
}
