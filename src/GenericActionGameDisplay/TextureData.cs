/*
 * Holds one texture with its name, a two-dimensional boolean alpha grid, and flags for compression
 * and loading progress; it has no logic.
 */
using Microsoft.Xna.Framework.Graphics;

namespace GenericActionGameDisplay
{
    public class TextureData
    {
        public Texture2D texture;
        public bool[,] containsAlpha;
        public string textureName = "";
        public bool isCompressed = false;

        public bool textureLoaded = false;
        public bool shouldLoadArray = false;
        public bool hasArrayBeenLoaded = false;
    }  
}
