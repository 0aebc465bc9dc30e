using System.Collections.Generic;

namespace GenericActionGameDisplay.Data
{
    /// <summary>
    /// The clips that draw from one texture.
    /// </summary>
    public class Display2dTexture
    {
        public string textureName = "";
        public List<DisplayDataClips> clips = new List<DisplayDataClips>();
    }
}
