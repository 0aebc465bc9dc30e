/*
 * Checks that the built content matches what the game's code asks for by name. Every font, library
 * texture and particle settings file must exist, and textures must have a format the alpha map can
 * read. Every frame of every clip in each room must also be present in its sheet's data. Textures
 * are checked by reading their XNB header directly. Sheets are read through Game1's private
 * loaders by reflection, on an instance whose constructor never runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using GenericActionGameDisplay.Data;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace GenericActionGameDisplay.Tests
{
    public class ContentTests
    {
        static string contentPath(string asset)
        {
            // Assets are looked up as built files under Content beside the test assembly, so the
            // tests need that folder there.
            return Path.Combine(AppContext.BaseDirectory, "Content", asset + ".xnb");
        }

        // The surface format of a built texture, read from its XNB header.
        static SurfaceFormat textureFormat(string asset)
        {
            using (BinaryReader reader = new BinaryReader(File.OpenRead(contentPath(asset))))
            {
                // The 10 fixed bytes are the XNB magic, platform, version, flags and file size.
                // The body is read straight after them, so this only works on an uncompressed
                // file.
                reader.ReadBytes(10);
                int readers = reader.Read7BitEncodedInt();
                // Each type reader entry is a name and a version. They are skipped to reach the
                // shared resource count and the main object's reader index, after which a
                // Texture2D's data begins with its surface format.
                for (int i = 0; i < readers; i++) { reader.ReadString(); reader.ReadInt32(); }
                reader.Read7BitEncodedInt();
                reader.Read7BitEncodedInt();
                return (SurfaceFormat)reader.ReadInt32();
            }
        }

        // Game1.updateTextures reads an alpha map from every texture but a DXT5 one, which it can
        // only do for Color textures.
        [Fact]
        public void everyAssetTheGameAsksForByNameIsBuilt()
        {
            for (int i = 1; i <= 4; i++) Assert.True(File.Exists(contentPath("SpriteFont" + i)), "SpriteFont" + i);
            TextureLibrary library = new TextureLibrary();
            // Library ids 0 to 30 are checked. A texture listed in several libraries is checked
            // once for each.
            for (int id = 0; id <= 30; id++)
                foreach (string texture in library.getTextures(id))
                {
                    Assert.True(File.Exists(contentPath("Images/" + texture)), "library " + id + ": " + texture);
                    SurfaceFormat format = textureFormat("Images/" + texture);
                    Assert.True(format == SurfaceFormat.Color || format == SurfaceFormat.Dxt5, texture + " is " + format);
                }
            // The manager gets an empty service container, so it can only load assets that need no
            // graphics device, as these settings files do.
            ContentManager content = new ContentManager(new GameServiceContainer(), Path.Combine(AppContext.BaseDirectory, "Content"));
            foreach (string settings in new[] { "ExplosionSettings", "ExplosionSmokeSettings", "SmokePlumeSettings" })
            {
                ParticlesSettings.ParticleSystemSettings loaded = content.Load<ParticlesSettings.ParticleSystemSettings>("Particles/" + settings);
                Assert.True(loaded.MaxNumParticles >= loaded.MinNumParticles && loaded.MaxNumParticles > 0, settings);
                Assert.True(File.Exists(contentPath("Particles/" + loaded.TextureFilename)), settings);
            }
        }

        // Reads a sheet data file through Game1.loadRectangle and groups it with addNewSpriteSplitter,
        // on a Game1 that is not constructed, since both only touch the two lookup fields.
        static Dictionary<string, Dictionary<int, Rectangle>> readSheet(string texture)
        {
            // GetUninitializedObject skips Game1's constructor. If a field or method named below
            // is renamed, GetField or GetMethod returns null and the test fails with a
            // NullReferenceException.
            Game1 game = (Game1)RuntimeHelpers.GetUninitializedObject(typeof(Game1));
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            Dictionary<string, Rectangle> old = new Dictionary<string, Rectangle>();
            Dictionary<string, Dictionary<int, Rectangle>> lookup = new Dictionary<string, Dictionary<int, Rectangle>>();
            typeof(Game1).GetField("spriteSourceRectanglesOld", flags).SetValue(game, old);
            typeof(Game1).GetField("newSpriteRectableLookup", flags).SetValue(game, lookup);
            typeof(Game1).GetMethod("loadRectangle", flags).Invoke(game, new object[] { texture });
            typeof(Game1).GetMethod("addNewSpriteSplitter", flags).Invoke(game, new object[] { old });
            return lookup;
        }

        [Fact]
        public void sheetDataHoldsEveryFrameOfTheClipsOfEachRoom()
        {
            CurrentDisplayManagers currentDM;
            DisplayDataMasterCollection masterCollection;
            StoryData.GameStoryCollection gameStory = StorySetup.newStory(out currentDM, out masterCollection);
            Dictionary<string, Dictionary<string, Dictionary<int, Rectangle>>> sheets = new Dictionary<string, Dictionary<string, Dictionary<int, Rectangle>>>();
            string loop;
            foreach (int story in StorySetup.rooms)
            {
                gameStory.loadStory(story, currentDM, new VariablesPerm(), out loop);
                foreach (Display2dTexture texture in masterCollection.displayLibrary.textureClipsList)
                {
                    // Each sheet's data is read once and reused for every later clip and room that
                    // uses the same texture.
                    if (!sheets.ContainsKey(texture.textureName)) sheets[texture.textureName] = readSheet(texture.textureName);
                    foreach (DisplayDataClips clip in texture.clips)
                    {
                        if (clip.uniqueClipId == -1) continue; // a blanked slot that DataLoader.resetClips keeps for reuse
                        Dictionary<int, Rectangle> frames;
                        Assert.True(sheets[texture.textureName].TryGetValue(clip.baseImageName, out frames), "story " + story + ": " + texture.textureName + "/" + clip.baseImageName);
                        // A clip may count its frames down from a higher start to a lower end, so
                        // the range runs from the smaller number to the larger. Every frame in
                        // between must have a non-empty rectangle.
                        for (int frame = Math.Min(clip.startFrameNumber, clip.endFrameNumber); frame <= Math.Max(clip.startFrameNumber, clip.endFrameNumber); frame++)
                            Assert.True(frames.ContainsKey(frame) && !frames[frame].IsEmpty, texture.textureName + "/" + clip.baseImageName + " frame " + frame);
                    }
                }
            }
        }
    }
}
