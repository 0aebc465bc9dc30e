using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace GenericActionGameDisplay
{
    /// <summary>
    /// The source rectangles of every loaded sprite sheet: texture name, then sprite name, then frame.
    /// </summary>
    public class SpriteRectableDisplayManager
    {
        private Dictionary<string, Dictionary<string, Dictionary<int, Rectangle>>> textureData =
            new Dictionary<string, Dictionary<string, Dictionary<int, Rectangle>>>();

        public bool checkForTetxureData(string textureName)
        {
            return textureData.ContainsKey(textureName);
        }

        public void addSpriteData(string textureName, Dictionary<string, Dictionary<int, Rectangle>> sprites)
        {
            textureData[textureName] = sprites;
        }

        /// <summary>
        /// An unknown texture, sprite or frame gives Rectangle.Empty, which draws and hits nothing.
        /// </summary>
        public Rectangle getSpriteRectangle(string textureName, string baseImageName, int frame)
        {
            Dictionary<string, Dictionary<int, Rectangle>> sprites;
            Dictionary<int, Rectangle> frames;
            Rectangle rect;
            if (textureName != null && baseImageName != null && textureData.TryGetValue(textureName, out sprites)
                && sprites.TryGetValue(baseImageName, out frames) && frames.TryGetValue(frame, out rect))
                return rect;
            return Rectangle.Empty;
        }
    }
}
