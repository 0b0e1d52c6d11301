# Builds the binary data tables (<table>.chuan) that src/DataManager.cs reads, from the readable
# sources in data/src/, and the plain text files (illegalwordclient.txt, rn_*.txt).
# Run from the project root: python3 Assets/StreamingAssets/data/make_tables.py
#
# .chuan format: i32 row count, then the rows back to back, little-endian; str = u16 byte length
# + UTF-8 bytes. A source file has one row per line, its fields in the order the parser reads
# them, separated by "|"; "#" starts a comment line. A count field comes before the group it
# counts. A field "@name" in mapdata reads the grid src/grid/name.txt: its lines made only of '.'
# (walkable, 0) and '#' (blocked, 1) are the grid rows, any other line is a comment.
import os, struct, sys

HERE = os.path.dirname(os.path.abspath(__file__))
SRC = os.path.join(HERE, "src")
# GameApi.GetDataLangue(): "" for Chinese (GameDefine.LangueType's default), "_english", "_korean".
LANG = ""

I = "i32"
# Row layouts, as the Load* parsers in src/DataManager.cs read them. A tuple (count, group) is a
# group read count times: count is a constant or the type of the count field read just before it.
# ("if>0", group) reads group only when the field just read is above 0.
P = ("i32", "i32")
LAYOUTS = {
    "systemtext": [I, "str"],
    "gametext": [I, "str"],
    "item": [I, "str", "str", I, I, I, I, I, "u8", "u8"],
    "attributegrow": [I, "u16", (8, P)],
    "building": [I, "str", "str", I, I, I, I, I, I, ("u8", P), I, I, (2, P), I],
    "dna_level": [I, "u16", I, I],
    "fightpowergrow": [I, ("i16", [I]), I, I, I, I, ("u8", P), I],
    "config_weaponlvl": [I, "u16"] + [I] * 21,
    "mapdeliver": [I, "str", "f32", "f32", "f32", I, I],
    "packageaward": [I, I, (6, [I, I, I])],
    "clothes": [I, "str", "str", I, I, I, I, I, I, I, I],
    "weaponshape": [I, "str", I, I, "str", "u8", I, I, I, I],
    "task": [I, "str", I, I, I, I, ("u8", P), "str", "str", "str", "str", I, "str", I],
    "fubeninf": [I, "str", "str", I, "str", "str", "str", "str", I, ("i32", P), I, I, ("u8", [I]), I, I],
    "skill": [I, "str", "str", I, I, I, I, I, I, I, "str", I, "u16"],
    "dropdata": [I, I, I, I, I],
    "npc": [I, "str", "str", I, I, I, I, I, I, I, I, I, I],
    "mapdata": [I, I, "f32", "f32", "f32", I, I, "grid"],
    "machinelv": [I, I, I, ("u8", [I]), I],
    "fightpowergrowrecast": [I, I, I, I, (4, P)],
    "fightpowergrowlvl": [I, I, I, (4, P)],
    "formula": [I, I, "str", "str", I, I, (8, P), "u32"],
    "tower": [I, I, "u16"] + [I] * 17 + [(3, P), I, I],
    "achievement": [I, I, I, I, I, I, "str", "str", I],
    "monstermode": [I, I, I, "str", "str"],
    "resolve": [],
    "weaponadvance": [I, I, I, I, I, I] + [I] * 9,
    "actionduplicate": [I, I, "u32", "u32", ("u8", P), ("u8", P), ("u8", P), ("u8", P), ("u8", P), "str"],
    "treasure": [I] * 7,
    "fightpowergrowskill": [I, "str", I, I, "str", I, I, I],
    "boxer_monster": [I, I, I],
    "everyday_task": [I, "str", "str", I, "u32", "u32", "u32", I, I, I],
    "guildgift": [I, "str", I, I, I],
    "config_guild_level": [I, "i16", I, I],
    "publicfubeninf": [I, "str", (5, [I, ("if>0", ["str", ("i32", [I, "str", I])])])] + ["str"] * 6,
    "gamereward": [I, I, "str", "str", ("u8", P), "u8"],
    "rankingdata": [I, "u32", "u32", "u32", "u32", (5, P)],
    "shiji": [I, "str", I, I, I],
    "shijisub": [I, I, "str", "str"],
}
PACK = {"i32": "<i", "u32": "<I", "i16": "<h", "u16": "<H", "u8": "<B", "f32": "<f"}
# Plain text files: source (one entry per line) -> file, joined by the separator its reader splits on.
TEXTS = {"illegalwords": ("illegalwordclient.txt", "|"),   # FilterHelper.SetRegexStr
         "rn_surnname": ("rn_surnname.txt", ","),           # RandomName.ParseName
         "rn_boyname_ch": ("rn_boyname_ch.txt", ","),
         "rn_girlname_ch": ("rn_girlname_ch.txt", ","),
         "rn_boyname_en": ("rn_boyname_en.txt", ","),
         "rn_girlname_en": ("rn_girlname_en.txt", ",")}
# Blank placeholder bundles (../<folder>/<folder>_<id>.assetbundle) of the effects, sounds and skies that the game
# loads from the camp to the recharge windows (on a phone from the update host, which GameRes asks 10 times for
# a missing one): folder -> ids, what the first line says, the prefab's lines.
BUNDLES = {"effect": ([10, 11, 12, 119, 1001, 1003, 1004, 1005, 1006, 1007, 1033, 1093, 10001, 10004, 10005, 10006,
                       10011, 10012, 10013], "an effect, blank (src/EffectManager.cs clones it where it plays)", ""),
           "sound": ([1] + list(range(101, 139)) + [1001, 1003, 1004, 1005, 1006, 1015, 1016],
                     "a sound, blank (src/SoundManger.cs LoadSoundOk: no clip, so it plays nothing)", ""),
           "sky": ([1], "the camp's sky, blank (src/CSkyManager.cs OnLoadSkyOk takes its CSky)", ".: CSky(_skyid=1)\n")}


def lines(path):
    with open(path, encoding="utf-8") as f:
        for n, line in enumerate(f, 1):
            line = line.rstrip("\r\n")
            if line.strip() and not line.lstrip().startswith("#"):
                yield n, line


def grid(name):
    with open(os.path.join(SRC, "grid", name + ".txt"), encoding="utf-8") as f:
        rows = [l.strip() for l in f if l.strip() and not l.strip("#.\r\n")]   # other lines are comments
    return b"".join(bytes(0 if c == "." else 1 for c in r) for r in rows), len(rows[0]), len(rows)


def encode(layout, fields, out, row):
    """Packs fields (a list consumed from the front) by layout; returns the last value written."""
    last = None
    for t in layout:
        if isinstance(t, tuple):
            if t[0] == "if>0":
                if last > 0:
                    encode(t[1], fields, out, row)
                continue
            n = t[0]
            if isinstance(n, str):
                n = encode([n], fields, out, row)
            for _ in range(n):
                encode(t[1], fields, out, row)
            continue
        if not fields:
            raise ValueError("too few fields")
        v = fields.pop(0)
        if t == "str":
            b = v.replace("\\n", "\n").encode("utf-8")
            out += struct.pack("<H", len(b)) + b
        elif t == "grid":
            cells, w, h = grid(v[1:])
            if (w, h) != (row[5], row[6]):
                raise ValueError("grid %s is %dx%d" % (v, w, h))
            out += cells
        else:
            last = float(v) if t == "f32" else int(v, 0)
            out += struct.pack(PACK[t], last)
            row.append(last)
    return last


def build(table):
    out = bytearray()
    count = 0
    src = os.path.join(SRC, table + ".txt")
    for n, line in lines(src):
        # one space pads each side of a "|"; a second one before a text belongs to it (" is not enough.")
        fields = [f[1:].rstrip() if f.startswith("  ") else f.strip() for f in line.split("|")]
        try:
            encode(LAYOUTS[table], fields, out, [])
            if fields:
                raise ValueError("%d fields left over" % len(fields))
        except (ValueError, IndexError, TypeError) as e:
            sys.exit("%s:%d: %s" % (src, n, e))
        count += 1
    name = table if table == "mapdata" else table + LANG
    with open(os.path.join(HERE, name + ".chuan"), "wb") as f:
        f.write(struct.pack("<i", count) + out)
    return name, count


def main():
    for table in LAYOUTS:
        name, count = build(table)
        print("%-28s %d rows" % (name + ".chuan", count))
    for src, (dst, sep) in TEXTS.items():
        words = [l.strip() for _, l in lines(os.path.join(SRC, src + ".txt"))]
        with open(os.path.join(HERE, dst), "w", encoding="utf-8", newline="") as f:
            f.write(sep.join(words))   # no trailing newline: it would end up inside the last word
        print("%-28s %d entries" % (dst, len(words)))
    for folder, (ids, what, body) in BUNDLES.items():
        os.makedirs(os.path.join(HERE, "..", folder), exist_ok=True)
        for i in ids:
            name = "%s_%d" % (folder, i)
            with open(os.path.join(HERE, "..", folder, name + ".assetbundle"), "w", encoding="utf-8") as f:
                f.write("# %s: %s\n%s" % (name, what, body))
        print("%-28s %d placeholders" % ("../" + folder + "/", len(ids)))
    # the update host's version list on a phone (CPerfabVersion.ReadVersionBytes; world.txt serves StreamingAssets
    # as the update host): no bundles, the version number, no data files, so nothing is downloaded
    with open(os.path.join(HERE, "..", "dataversion.chuan"), "wb") as f:
        f.write(struct.pack("<iii", 0, 20160712, 0))
    print("%-28s empty" % "../dataversion.chuan")


if __name__ == "__main__":
    main()
