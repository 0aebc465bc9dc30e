/*
 * Maintains the texture clip library in masterCollection. Each Display2dTexture groups the clips
 * cut from one texture, and every clip carries a uniqueClipId. addClips fills the slot that
 * getNextClip returns. That slot is a clip in the named texture whose baseImageName is empty, or a
 * new clip appended there, or the first clip of a new texture group. The private helpers find
 * clips by id across all textures to change position, scale or pause count, test for an id, or
 * drop a whole texture group.
 */
using System;
using System.Collections.Generic;
using GenericActionGameDisplay;
using Microsoft.Xna.Framework;

namespace StoryData
{
    partial class DataLoader
    {
        /// <summary>
        /// Catalog of display data; every clip helper in this part reads and edits its
        /// displayLibrary.
        /// </summary>
        public GenericActionGameDisplay.Data.DisplayDataMasterCollection masterCollection = new GenericActionGameDisplay.Data.DisplayDataMasterCollection();
        public List<BGStateData> stateData = new List<BGStateData>(100);
        public List<GenericActionGameDisplay.EnemyAISampleA.EnemyWaveAIData> enemyWaveList = new List<GenericActionGameDisplay.EnemyAISampleA.EnemyWaveAIData>();       
        int currentBGId=-1;
        int currentEnemeyId=-1;
        List<string> deleteTextures = new List<string>();
        Random myRandom = new Random();
        /// <summary>
        /// Holds the clip most recently filled by addClips. It is the same object stored in the
        /// library, so later edits made through it show there.
        /// </summary>
        GenericActionGameDisplay.Data.DisplayDataClips clip = new GenericActionGameDisplay.Data.DisplayDataClips();
        int countA=0,countB=0,countC=0,valueA=0,valueB=0,valueC=0;
        bool foundTexture=false;
        
        /// <summary>
        /// Updates the first clip with this id in each texture group. The break leaves only the
        /// inner loop, so a clip with the same id in another texture is changed too.
        /// </summary>
        private void changeClipPositionPlusScale(int clipId, Vector2 position, float scale)
        {
            foreach (GenericActionGameDisplay.Data.Display2dTexture clipTexture in masterCollection.displayLibrary.textureClipsList)
            {
                foreach (GenericActionGameDisplay.Data.DisplayDataClips clipData in clipTexture.clips)
                {
                    if (clipData.uniqueClipId == clipId)
                    {
                        clipData.position = position;
                        clipData.scale = scale;
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Same search as changeClipPositionPlusScale, setting pauseCount instead; a matching id in
        /// several textures updates one clip in each.
        /// </summary>
        private void changePauseCount(int clipId, int pauseCount)
        {
            foreach (GenericActionGameDisplay.Data.Display2dTexture clipTexture in masterCollection.displayLibrary.textureClipsList)
            {
                foreach (GenericActionGameDisplay.Data.DisplayDataClips clipData in clipTexture.clips)
                {
                    if (clipData.uniqueClipId == clipId)
                    {
                        clipData.pauseCount = pauseCount;
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// If several groups share the name, the last match is the one removed. With no match,
        /// clipTexture stays the fresh placeholder, which is not in the list, so Remove leaves the
        /// list unchanged.
        /// </summary>
        private void deleteAllClipsByTextureName(string textureName)
        {
            GenericActionGameDisplay.Data.Display2dTexture clipTexture = new GenericActionGameDisplay.Data.Display2dTexture();

            foreach (GenericActionGameDisplay.Data.Display2dTexture texture in masterCollection.displayLibrary.textureClipsList)
            {
                if (texture.textureName == textureName)
                {
                    clipTexture = texture;
                }

            }
            if (clipTexture != null) masterCollection.displayLibrary.textureClipsList.Remove(clipTexture);

        }

        private bool checkForClip(int clipId)
        {

            foreach (GenericActionGameDisplay.Data.Display2dTexture clipTexture in masterCollection.displayLibrary.textureClipsList)
            {
                foreach (GenericActionGameDisplay.Data.DisplayDataClips clipData in clipTexture.clips)
                {
                    if (clipData.uniqueClipId == clipId) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// foundTexture is reset on every pass and set only for a matching name; the break keeps it
        /// true once a match is found. A clip in that texture with an empty baseImageName is
        /// returned for reuse. Otherwise a new clip is appended to that texture, or to a new
        /// texture group when no name matched.
        /// </summary>
        public GenericActionGameDisplay.Data.DisplayDataClips getNextClip(string textureName)
        {
            foundTexture = false;
            GenericActionGameDisplay.Data.Display2dTexture clipTexture;
            GenericActionGameDisplay.Data.DisplayDataClips clipData;

            foreach (GenericActionGameDisplay.Data.Display2dTexture texture in masterCollection.displayLibrary.textureClipsList)
            {
                foundTexture = false;
                if (texture.textureName == textureName)
                {
                    foundTexture = true;
                    foreach (GenericActionGameDisplay.Data.DisplayDataClips clip in texture.clips)
                    {
                        if (clip.baseImageName == "")
                            return clip;
                    }
                    break;
                }
            }
            clipData = new GenericActionGameDisplay.Data.DisplayDataClips();

            if (!foundTexture)
            {
                clipTexture = new GenericActionGameDisplay.Data.Display2dTexture();
                clipTexture.textureName = textureName;
                clipTexture.clips.Add(clipData);
                masterCollection.displayLibrary.textureClipsList.Add(clipTexture);
                return clipData;
            }
            foreach (GenericActionGameDisplay.Data.Display2dTexture texture in masterCollection.displayLibrary.textureClipsList)
            {
                if (texture.textureName == textureName)
                {
                    texture.clips.Add(clipData);
                    break;
                }
            }

            return clipData;
        }

        /// <summary>
        /// Fills every field of the clip returned by getNextClip and starts the animation at
        /// startFrame with a zero origin. The clip is already placed in the library, so no further
        /// insertion is needed.
        /// </summary>
        private void addClips(string clipName, string baseImageName, string textureName, int clipId, bool isFrameAnimated, bool isLoop, bool isPingPong, int startFrame = 0, int endFrame = 0, float depthOffset = 0)
        {
            clip = getNextClip(textureName);
            clip.clipName = clipName;
            clip.baseImageName = baseImageName;
            clip.myTextureMapName = textureName;
            clip.uniqueClipId = clipId;
            clip.isFrameAnimated = isFrameAnimated;
            clip.isLoop = isLoop;
            clip.isPingPongRandom = isPingPong;
            clip.startFrameNumber = startFrame;
            clip.endFrameNumber = endFrame;
            clip.currentFrameNumber = startFrame;
            clip.depthOffset = depthOffset;
            clip.origin = Vector2.Zero;

        }

    }
}
