/*
 * Checks that every sound name the game can ask for exists as a cue in the XACT bank it is played
 * from. Names come from three places: regex scrapes of the game's source text, conversation and
 * room data loaded through StorySetup, and a private loop lookup reached by reflection. Each name
 * is then fetched from its bank and played, and the run depends on GetCue failing for a name the
 * bank lacks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using GenericActionGameDisplay.Data;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace GenericActionGameDisplay.Tests
{
    public class SoundTests
    {
        static string source()
        {
            // From a base directory such as tests/Proj/bin/Debug/netX/, five levels up is the
            // repository root, so this resolves to its src folder.
            string src = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../src"));
            // Files are joined with no separator, since the text is only searched with regexes.
            return string.Concat(Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories)
                .Where(f => !f.Contains("/bin/") && !f.Contains("/obj/")).Select(File.ReadAllText));
        }

        static IEnumerable<string> literals(string code, string pattern)
        {
            // Group 1 of every pattern passed in captures the quoted sound name.
            return Regex.Matches(code, pattern).Select(m => m.Groups[1].Value);
        }

        // Opens the engine and banks with Game1.LoadContent's own paths, relative to the program.
        [Fact]
        public void everySoundTheGamePlaysHasACueInItsBank()
        {
            AudioEngine engine = new AudioEngine(@"Content\Audio\SampleAudio.xgs");
            // The wave banks are never stored; they are constructed only so the engine has the
            // waves behind the cues.
            new WaveBank(engine, @"Content\Audio\Wave BankSFX.xwb");
            SoundBank sfx = new SoundBank(engine, @"Content\Audio\Sound BankSFX.xsb");
            new WaveBank(engine, @"Content\Audio\VoiceWaveBank.xwb");
            SoundBank voice = new SoundBank(engine, @"Content\Audio\Sound Bank Voice.xsb");
            new WaveBank(engine, @"Content\Audio\Wave BankVoiceStory.xwb");
            SoundBank storyVoice = new SoundBank(engine, @"Content\Audio\Sound Bank VoiceStory.xsb");
            SoundBank music = new SoundBank(engine, @"Content\Audio\Sound Bank Loop.xsb");
            new WaveBank(engine, @"Content\Audio\LoopWaveBank.xwb");
            engine.Update();

            string code = source();
            // Only addSFX calls whose third argument is false are matched.
            List<string> sfxNames = literals(code, @"addSFX\(""([^""]+)"", SoundEffectsManager\.soundData\.soundEffectType\.\w+, false\)")
                .Concat(literals(code, @"addSFXFloat\(""([^""]+)""")).Concat(literals(code, @"\bsoundBank\.GetCue\(""([^""]+)""\)")).ToList();
            // "Blank" is added directly because it is not read from any conversation.
            List<string> storyNames = new List<string> { "Blank" };
            CurrentDisplayManagers currentDM;
            DisplayDataMasterCollection masterCollection;
            StoryData.GameStoryCollection gameStory = StorySetup.newStory(out currentDM, out masterCollection);
            foreach (int refId in StorySetup.conversations)
            {
                masterCollection.loadConversationData(refId, new VariablesPerm(), new StoryData.CoreSaveData());
                // An empty soundFileName means that line has no voice.
                storyNames.AddRange(masterCollection.sampleData.myStoryList.Select(s => s.soundFileName).Where(n => n != ""));
            }
            // Scenery that breaks plays its room state's variableSFX from the SFX bank.
            string loop;
            foreach (int story in StorySetup.rooms)
            {
                gameStory.loadStory(story, currentDM, new VariablesPerm(), out loop);
                // "-1" marks a state with no sound.
                sfxNames.AddRange(currentDM.backgroundDM.stateData.Select(s => s.variableSFX).Where(n => n != "-1"));
            }
            MethodInfo getLoopById = typeof(StoryData.GameStoryCollection).GetMethod("getLoopById", BindingFlags.Instance | BindingFlags.NonPublic);
            // getLoopById is private, so it is invoked by reflection for ids 0 to 8.
            List<string> loops = Enumerable.Range(0, 9).Select(id => (string)getLoopById.Invoke(new StoryData.GameStoryCollection(), new object[] { id })).ToList();

            foreach (string name in sfxNames) sfx.GetCue(name).Play();
            foreach (string name in literals(code, @"addTrainingVoice\(""([^""]+)""\)")) voice.GetCue(name).Play();
            foreach (string name in storyNames) storyVoice.GetCue(name).Play();
            foreach (string name in loops) music.GetCue(name).Play();
            sfx.GetCue("spinLeft").SetVariable("Volume", -64);
            engine.Update();
            // These checks show the regexes still match the source; otherwise empty lists would
            // pass vacuously.
            Assert.Contains("sci-fi-laser-cannonAdj", sfxNames);
            Assert.Contains("ExplosionRobot", sfxNames);
            Assert.True(sfxNames.Count > 20);
        }
    }
}
