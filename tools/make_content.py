#!/usr/bin/env python3
"""Writes the blank placeholder art of src/GenericActionGameDisplay/Content and its Content.mgcb:
Images/<texture>.png (one flat opaque colour a sheet) and SpriteSheetData/<texture>.txt (a rectangle
for every frame of every sprite the code draws from that texture, "<sprite>_<frame:05> = x y w h"),
and the particle textures. The sprite names are read from the code: the DataLoader clips with their
frame ranges, the frames enemy states and damaged cover step through, and the sprites the managers
draw by name. Run it again when a clip or a texture is added."""
import re, zlib, struct, pathlib, colorsys

root = pathlib.Path(__file__).resolve().parent.parent
src = root / "src"
content = src / "GenericActionGameDisplay/Content"
game = "".join(p.read_text() for p in sorted((src / "GenericActionGameDisplay").rglob("*.cs")) if "bin" not in p.parts and "obj" not in p.parts)
sprites = {}  # texture -> sprite -> [last frame, width, height]

def add(texture, sprite, last=0, size=(128, 128)):
    entry = sprites.setdefault(texture, {}).setdefault(sprite, [0, 0, 0])
    entry[0] = max(entry[0], last)
    entry[1], entry[2] = max(entry[1], size[0]), max(entry[2], size[1])

def origin_size(x, y, default=(128, 128)):
    return (round(2 * float(x)) or default[0], round(2 * float(y)) or default[1])

# Frames that states step through beyond a clip's own range, by clip id.
state_frames = {}
for m in re.finditer(r'addEnemyStateData\((\d+)(?:,\s*[-\w]+){7},\s*(\d+),\s*(\d+),', game):
    state_frames[int(m[1])] = max(state_frames.get(int(m[1]), 0), int(m[2]), int(m[3]))
loaders = "".join(p.read_text() for p in sorted((src / "StoryData").glob("*.cs")))
for m in re.finditer(r'clipId = (\d+),[^;]*hasDamageAnimation = true', loaders):
    state_frames[int(m[1])] = 28  # BackgroundDisplayManager.glassCoverDamage runs to frame 28

clip = re.compile(r'addClips\(\s*"[^"]*",\s*"([^"]*)",\s*"([^"]*)",\s*(\d+),\s*\w+,\s*\w+,\s*\w+'
                  r'(?:,\s*(\d+),\s*(\d+))?(?:,\s*(-?[\d.]+)f?)?\s*\)')
origin = re.compile(r'changeOrigin\((\d+),\s*new Vector2\(([\d.]+)f?,\s*([\d.]+)f?\)\)')
for path in sorted((src / "StoryData").glob("*.cs")):
    last = {}
    for m in sorted(list(clip.finditer(path.read_text())) + list(origin.finditer(path.read_text())), key=lambda m: m.start()):
        if m.re is origin:
            if m[1] in last: add(*last[m[1]], size=origin_size(m[2], m[3]))
            continue
        sprite, texture, clip_id = m[1], m[2], int(m[3])
        frames = max(int(m[4] or 0), int(m[5] or 0), state_frames.get(clip_id, 0))
        if clip_id == 500 and float(m[6] or 0) <= 0.11: size = (1280, 720)  # a room's backdrop
        elif texture == "NessaUniformClose": size = (400, 560)
        elif "Soldiers" in texture or 100 <= clip_id < 130: size = (160, 320)
        else: size = (128, 128)
        add(texture, sprite, frames, size)
        last[m[3]] = (texture, sprite)

# Sprites drawn by name in the managers.
for m in re.finditer(r'addDisplay(?:PlusColor)?\("([^"]+)", "(\w+)", (?:[^,()]|\([^)]*\))+, (?:new Vector2\(([\d.]+)f?, ([\d.]+)f?\)|Vector2.Zero)', game):
    add(m[2], m[1], 0, origin_size(m[3] or 0, m[4] or 0))
for m in re.finditer(r'baseImageName = "(\w+)";', game):
    if m[1] != "PopUp_ContinueButton": add("UI", m[1])
for m in re.finditer(r'm\.clipName = "([\w-]+)"', game):  # phone menu entries
    add("UI", m[1], 0, (256, 64))
for m in re.finditer(r'addCoverDisplay\("(\w+)", "(\w+)",.*?, (\d+), (\d+), \w+\);', game):
    add(m[2], m[1], int(m[4]))
for m in re.finditer(r'addExamPopUp\(\d+, "([^"]+)", "(\w+)", new Vector2\((\d+), (\d+)\)', game):
    add(m[2], m[1], 0, origin_size(m[3], m[4]))
    add(m[2], "PopUp_ContinueButton")
add("UI", "SearchRing", 30)  # TargetDisplayManager.displaySearching counts to 30
add("UI", "NewShield", 10)  # ShieldHPDisplayManager steps a shield to frame 10
for letter in "ABC":  # DataFragmentDisplayManager draws "Slice" + sliceLetter
    add("UI", "Slice" + letter)
for name in re.findall(r'returnValue\.Add\("(\w+)"\);', (src / "GenericActionGameDisplay/TextureLibrary.cs").read_text()):
    sprites.setdefault(name, {})

def png(path, width, height, rgb, alpha=None):
    # A sheet that the game expects in DXT5 gets an alpha channel that is nearly opaque, since the
    # pipeline compresses a fully opaque image to DXT1.
    pixel = bytes(rgb) + (bytes([alpha]) if alpha is not None else b"")
    row = b"\x00" + pixel * width
    chunk = lambda kind, data: struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))
    kind = 2 if alpha is None else 6
    path.write_bytes(b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, kind, 0, 0, 0))
                     + chunk(b"IDAT", zlib.compress(row * height, 9)) + chunk(b"IEND", b""))

def colour(i):
    # Hues a golden-ratio step apart, so that sheets drawn together differ.
    return [round(c * 255) for c in colorsys.hsv_to_rgb(i * 0.618 % 1, 0.55, 0.8 - 0.2 * (i % 2))]

for folder in ("Images", "SpriteSheetData", "Particles"):
    (content / folder).mkdir(parents=True, exist_ok=True)
mgcb = ["# Made by tools/make_content.py.", "/outputDir:bin/$(Platform)", "/intermediateDir:obj/$(Platform)",
        "/platform:DesktopGL", "/profile:HiDef", "/compress:False", ""]
for i in range(1, 5):
    mgcb += [f"#begin SpriteFont{i}.spritefont", "/importer:FontDescriptionImporter",
             "/processor:FontDescriptionProcessor", f"/build:SpriteFont{i}.spritefont", ""]
for i, texture in enumerate(sorted(sprites)):
    width = max([s[1] for s in sprites[texture].values()] + [64])
    height = max([s[2] for s in sprites[texture].values()] + [64])
    png(content / f"Images/{texture}.png", -(-width // 4) * 4, -(-height // 4) * 4, colour(i),
        254 if "Compress" in texture else None)
    lines = [f"{name}_{frame:05d} = 0 0 {w} {h}" for name, (last, w, h) in sprites[texture].items() for frame in range(last + 1)]
    (content / f"SpriteSheetData/{texture}.txt").write_text("\n".join(lines) + "\n" if lines else "")
    mgcb += [f"#begin Images/{texture}.png", "/importer:TextureImporter", "/processor:TextureProcessor",
             "/processorParam:TextureFormat=" + ("DxtCompressed" if "Compress" in texture else "Color"),
             f"/build:Images/{texture}.png", ""]
for name, rgb in (("explosion", (255, 160, 60)), ("smoke", (110, 110, 110))):
    png(content / f"Particles/{name}.png", 32, 32, rgb)
    mgcb += [f"#begin Particles/{name}.png", "/importer:TextureImporter", "/processor:TextureProcessor",
             f"/build:Particles/{name}.png", ""]
for name in ("ExplosionSettings", "ExplosionSmokeSettings", "SmokePlumeSettings"):
    mgcb += [f"#begin Particles/{name}.xml", "/importer:XmlImporter", "/processor:PassThroughProcessor",
             f"/build:Particles/{name}.xml", ""]
(content / "Content.mgcb").write_text("\n".join(mgcb))
print(len(sprites), "textures,", sum(len(s) for s in sprites.values()), "sprites")
