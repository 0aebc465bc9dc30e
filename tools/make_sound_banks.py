#!/usr/bin/env python3
"""Writes the blank placeholder XACT files of src/GenericActionGameDisplay/Content/Audio that
Game1.LoadContent opens: the engine settings SampleAudio.xgs (categories Global, Default, Music and
the cue variable Volume), four wave banks of one short silent wave, and four sound banks with a cue,
playing that wave, for every name the code plays from them. The names are read from the code and the
conversation files; run it again when a sound is added. The layout is the one MonoGame's AudioEngine,
WaveBank and SoundBank read."""
import re, struct, pathlib

root = pathlib.Path(__file__).resolve().parent.parent
src = root / "src"
out = src / "GenericActionGameDisplay/Content/Audio"
code = "".join(p.read_text() for p in sorted(src.rglob("*.cs")) if "bin" not in p.parts and "obj" not in p.parts)
stories = (src / "StoryData/GameStoryCollection.cs").read_text()
loops = re.search(r'string getLoopById\(int id\)(.*?)\n        }', stories, re.S)[1]
conversations = "".join(p.read_text() for p in sorted((src / "GenericActionGameDisplay/Content/XML").glob("*.xml")))

# Game1.Update: tracked voices play from the voice bank, tracked music from the loop bank, every other
# sound from the SFX bank; conversations play their soundFileName, or "Blank", from the story voice bank.
banks = {
    "Sound BankSFX": ("Wave BankSFX", 1,
        re.findall(r'addSFX\("([^"]+)", SoundEffectsManager\.soundData\.soundEffectType\.\w+, false\)', code)
        + re.findall(r'addSFXFloat\("([^"]+)"', code) + re.findall(r'variableSFX = "([^"-][^"]*)"', code)
        + re.findall(r'\bsoundBank\.GetCue\("([^"]+)"\)', code)),
    "Sound Bank Voice": ("VoiceWaveBank", 1, re.findall(r'addTrainingVoice\("([^"]+)"\)', code)),
    "Sound Bank VoiceStory": ("Wave BankVoiceStory", 1,
        re.findall(r'soundBankStoryVoice\.GetCue\("([^"]+)"\)', code) + re.findall(r'<soundFileName>([^<]+)<', conversations)),
    "Sound Bank Loop": ("LoopWaveBank", 2, re.findall(r'return "([^"]+)";', loops)),
}
categories = [("Global", 0xff), ("Default", 0xff), ("Music", 1)]  # name, most instances playing at once
variables = [("Volume", 0x05, 0.0, -96.0, 0.0)]  # public cue-instance variable, in decibels
unity_volume = 0xb4  # 0 dB in XACT's byte scale

def name64(name):
    return name.encode().ljust(64, b"\0")

def settings():
    names = b"".join(n.encode() + b"\0" for n, _ in categories)
    var_names = b"".join(v[0].encode() + b"\0" for v in variables)
    cats = b"".join(struct.pack("<BHHBHBB", limit, 0, 0, 0, 0, unity_volume, 0x02) for _, limit in categories)
    vars_ = b"".join(struct.pack("<Bfff", flags, init, low, high) for _, flags, init, low, high in variables)
    cats_at = 77
    vars_at = cats_at + len(cats)
    names_at = vars_at + len(vars_)
    var_names_at = names_at + len(names)
    head = b"XGSF" + struct.pack("<HHHIIB", 46, 42, 0, 0, 0, 1)
    head += struct.pack("<HHHHHHH", len(categories), len(variables), 0, 0, 0, 0, 0)
    head += struct.pack("<11I", cats_at, vars_at, 0, 0, 0, 0, names_at, var_names_at, 0, 0, 0)
    return head + cats + vars_ + names + var_names

def wave_bank(name, rate=22050, samples=2205):
    data = b"\0\0" * samples  # a tenth of a second of silence, mono 16-bit PCM
    fmt = 0 | (1 << 2) | (rate << 5) | (2 << 23) | (1 << 31)
    bank_at, meta_at = 52, 52 + 96
    play_at = meta_at + 24
    head = b"WBND" + struct.pack("<ii", 46, 44)
    head += struct.pack("<10i", bank_at, 96, meta_at, 24, 0, 0, 0, 0, play_at, len(data))
    bank = struct.pack("<ii", 0, 1) + name64(name) + struct.pack("<iiiiq", 24, 64, 4, 0, 0)
    meta = struct.pack("<iIiiii", 0, fmt & 0xffffffff, 0, len(data), 0, 0)
    return head + bank + meta + data

def sound_bank(name, wave_bank_name, category, cues):
    cue_names = b"".join(c.encode() + b"\0" for c in cues)[:-1]
    waves_at = 74 + 64
    sound_at = waves_at + 64
    cues_at = sound_at + 12
    names_at = cues_at + 5 * len(cues)
    head = b"SDBK" + struct.pack("<HHHIIB", 46, 43, 0, 0, 0, 1)
    head += struct.pack("<HHHHBHHH", len(cues), 0, 0xffff, len(cues), 1, 1, len(cue_names), 0)
    head += struct.pack("<10I", cues_at, 0xffffffff, names_at, 0xffffffff, 0xffffffff, 0xffffffff, waves_at,
                        0xffffffff, 0xffffffff, sound_at)
    sound = struct.pack("<BHBhBHHB", 0, category, unity_volume, 0, 0, 0, 0, 0)
    table = b"".join(struct.pack("<BI", 0, sound_at) for _ in cues)
    return head + name64(name) + name64(wave_bank_name) + sound + table + cue_names

out.mkdir(parents=True, exist_ok=True)
(out / "SampleAudio.xgs").write_bytes(settings())
for bank, (wave, category, names) in banks.items():
    cues = sorted(set(names))
    (out / (wave + ".xwb")).write_bytes(wave_bank(wave))
    (out / (bank + ".xsb")).write_bytes(sound_bank(bank, wave, category, cues))
    print(bank + ":", ", ".join(cues))
