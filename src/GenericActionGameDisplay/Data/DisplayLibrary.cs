/*
 * Keeps texture clips grouped by texture: each Display2dTexture in textureClipsList holds its own
 * list of clips. Both lookups scan every texture's clips in order and stop at the first
 * uniqueClipId match, so their cost grows with the total clip count. addNewUpdateClip swaps out a
 * clip of the same name under the texture named by myTextureMapName, or appends the clip there if
 * none matches.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace GenericActionGameDisplay.Data
{
    public class DisplayLibrary
    {
        //The secret to this is to use unique clip id's. This means character/face frames get unique clip ids
        public List<Display2dTexture> textureClipsList = new List<Display2dTexture>(30);
        /// <summary>
        /// Handed back by getClip on a miss, so the out value is never null even when nothing is
        /// found.
        /// </summary>
        private DisplayDataClips junkClip = new DisplayDataClips();

        public string getTextureByClipId(int clipId)
        {
            foreach (Display2dTexture t in textureClipsList)
            {
                foreach (DisplayDataClips c in t.clips)
                {
                    if (c.uniqueClipId == clipId)
                    {
                        return t.textureName;
                    }
                }
            }
            Console.WriteLine("Texture not found for clipId = " + clipId);

            // A miss is logged and returns an empty string rather than throwing.
            return "";
        }

        public bool getClip(int clipId, out DisplayDataClips clip)
        {
            foreach (Display2dTexture t in textureClipsList)
            {
                foreach (DisplayDataClips c in t.clips)
                {
                    if (c.uniqueClipId == clipId)
                    {
                        clip = c;
                        return true;
                    }
                }
            }

            // On a miss the same shared junkClip instance is returned each time, together with
            // false.
            clip = junkClip;

            return false;
        }

        public void addNewUpdateClip(DisplayDataClips clip)
        {
            bool addedClip = false;

            foreach (Display2dTexture t in textureClipsList)
            {
                if (t.textureName == clip.myTextureMapName)
                {
                    foreach (DisplayDataClips c in t.clips)
                    {
                        if (c.clipName == clip.clipName)
                        {
                            // The break right after leaves the loop before the enumerator steps
                            // over the changed list, and the replacement ends up at the end of the
                            // clip list.
                            t.clips.Remove(c);
                            t.clips.Add(clip);
                            addedClip = true;
                            break;
                        }
                    }
                }

                if (addedClip) { break; }
            }

            // If no texture's name equals myTextureMapName, the clip is not stored anywhere.
            if (!addedClip)
            {
                foreach (Display2dTexture t in textureClipsList)
                {
                    if (t.textureName == clip.myTextureMapName)
                    {
                        t.clips.Add(clip);
                        break;
                    }
                }
            }
        }
    }
}
