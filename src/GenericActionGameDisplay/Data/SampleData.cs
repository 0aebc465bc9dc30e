using System.Collections.Generic;

namespace GenericActionGameDisplay.Data
{
    /// <summary>
    /// The scenes of one conversation file, as Content/XML/&lt;name&gt;.xml holds them.
    /// </summary>
    public class SampleData
    {
        public List<StoryData.StoryData> myStoryList = new List<StoryData.StoryData>();
    }
}
