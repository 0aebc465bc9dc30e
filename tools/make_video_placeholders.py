#!/usr/bin/env python3
"""Writes a blank placeholder Content/Video/<name>.xnb (1280x720, two seconds) for every video name
in src/StoryData/DataLoader.UIPowerVideos.cs addVideoData, read by stubs/Video.cs VideoPlaceholderReader."""
import re, struct, pathlib

root = pathlib.Path(__file__).resolve().parent.parent
names = sorted(set(re.findall(r'addVideoRaw\(\d+, "([^"]+)"', (root / "src/StoryData/DataLoader.UIPowerVideos.cs").read_text())))
out = root / "src/GenericActionGameDisplay/Content/Video"
out.mkdir(parents=True, exist_ok=True)

def string7(s):
    b = s.encode()
    return bytes([len(b)]) + b

reader = "Microsoft.Xna.Framework.Media.VideoPlaceholderReader, GenericActionGameDisplay"
body = b"\x01" + string7(reader) + struct.pack("<i", 0) + b"\x00" + b"\x01" + struct.pack("<iii", 1280, 720, 2000)
data = b"XNBd\x05\x00" + struct.pack("<I", 10 + len(body)) + body
for name in names:
    (out / (name + ".xnb")).write_bytes(data)
print(len(names), "videos")
