// ContentGenerator: writes the binary content of Jemboree that the MonoGame content pipeline
// cannot build on this machine, into src/Content. Its outputs are committed beside it; run it
// again only to change them:  dotnet run --project tools/ContentGenerator [-- <src/Content>]
//
//  Audio/Jemboree.xgs, Audio/SoundEffects.xwb + .xsb, Audio/Music.xwb + .xsb
//      XACT 3 files laid out field by field the way MonoGame 3.8.3 reads them
//      (Audio/Xact: AudioEngine(string), AudioCategory, RpcVariable, WaveBank, SoundBank,
//      XactSound, XactClip, PlayWaveEvent). Every wave is 0.1 s of silence, PCM 16-bit mono.
//  Effects/ClipBlack.xnb
//      An XNB for Content.Load<Effect> (EffectReader: int32 size + MGFX bytes) holding an MGFX
//      version 10 OpenGL effect as read by Effect.ReadHeader / ReadEffect and
//      Shader(GraphicsDevice, BinaryReader): one technique, one pass, a GLSL pixel shader only,
//      so SpriteBatch keeps its own vertex shader (and its transform matrix). The pixel shader
//      discards black texels and otherwise outputs texel * vertex colour.
//  Debug/blank.png (1x1 white), Debug/titleSafe.png (1920x1080, margins outside the 90 %
//      title-safe area shaded, a red frame on its edge, transparent inside).
//
// Output is deterministic (no time stamps), so running it again changes no bytes.

using System;
using System.IO;
using System.IO.Compression;
using System.Text;

static class Program
{
    // The cues of each sound bank (cue i plays wave i of the bank of the same name).
    static readonly string[] SoundEffectCues = { "MenuMove", "MenuSelect", "PlayerDeath" };
    static readonly string[] MusicCues = { "TitleMusic", "LevelMusic" };

    // Categories of Jemboree.xgs: XACT's three defaults, then SoundEffect.
    static readonly string[] Categories = { "Global", "Default", "Music", "SoundEffect" };
    const int MusicCategory = 2, SoundEffectCategory = 3;

    // XACT's default variables; Cue.Apply3D looks up "Distance" and "OrientationAngle".
    // Flags (RpcVariable): 1 public, 2 read-only, 4 cue instance (not global), 8 reserved.
    static readonly (string Name, byte Flags, float Init, float Min, float Max)[] Variables =
    {
        ("SpeedOfSound", 1, 343.5f, 0f, 1000000f),
        ("ReleaseTime", 15, 0f, 0f, 15000f),
        ("AttackTime", 15, 0f, 0f, 15000f),
        ("NumCueInstances", 15, 0f, 0f, 1024f),
        ("Distance", 13, 0f, 0f, 1000000f),
        ("DopplerPitchScalar", 13, 1f, 0f, 4f),
        ("OrientationAngle", 13, 0f, -180f, 180f),
    };

    const int SampleRate = 22050, Samples = SampleRate / 10, WaveBytes = Samples * 2;
    const byte ZeroDecibels = 0xB4;     // XactHelpers.ParseDecibels(0xB4) = 0 dB, volume 1.0
    const byte LoopForever = 255;       // PlayWaveEvent: loop count 255 = IsLooped

    static int Main(string[] args)
    {
        string content = args.Length > 0 ? args[0] : FindContentDir();
        if (content == null)
        {
            Console.Error.WriteLine("src/Content not found; pass its path as the first argument.");
            return 1;
        }

        Write(content, "Audio/Jemboree.xgs", GlobalSettings());
        Write(content, "Audio/SoundEffects.xwb", WaveBank("SoundEffects", SoundEffectCues.Length, false));
        Write(content, "Audio/SoundEffects.xsb", SoundBank("SoundEffects", SoundEffectCues, SoundEffectCategory, 0));
        Write(content, "Audio/Music.xwb", WaveBank("Music", MusicCues.Length, true));
        Write(content, "Audio/Music.xsb", SoundBank("Music", MusicCues, MusicCategory, LoopForever));
        Write(content, "Effects/ClipBlack.xnb", EffectXnb(ClipBlackMgfx()));
        Write(content, "Debug/blank.png", Png(1, 1, (x, y) => 0xFFFFFFFFu));
        Write(content, "Debug/titleSafe.png", Png(1920, 1080, TitleSafe));
        return 0;
    }

    static string FindContentDir()
    {
        for (var dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent)
            if (File.Exists(Path.Combine(dir.FullName, "src", "Jemboree.csproj")))
                return Path.Combine(dir.FullName, "src", "Content");
        return null;
    }

    static void Write(string content, string name, byte[] data)
    {
        string path = Path.Combine(content, name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, data);
        Console.WriteLine($"{path} ({data.Length} bytes)");
    }

    // ---------------------------------------------------------------- XACT global settings (.xgs)

    // AudioEngine(string): header, then categories (AudioCategory), variables, and their names.
    static byte[] GlobalSettings()
    {
        var s = new MemoryStream();
        var w = new BinaryWriter(s);
        w.Write(Encoding.ASCII.GetBytes("XGSF"));
        w.Write((ushort)46);                    // tool version
        w.Write((ushort)42);                    // format version
        w.Write((ushort)0);                     // crc (not checked)
        w.Write(0u); w.Write(0u);               // last modified
        w.Write((byte)1);                       // platform
        w.Write((ushort)Categories.Length);
        w.Write((ushort)Variables.Length);
        w.Write((ushort)0); w.Write((ushort)0); // unknown
        w.Write((ushort)0);                     // RPC curves
        w.Write((ushort)0); w.Write((ushort)0); // DSP presets, DSP parameters
        long offsets = s.Position;              // 11 offsets, patched below
        for (int i = 0; i < 11; i++) w.Write(0u);

        uint categories = (uint)s.Position;
        for (int i = 0; i < Categories.Length; i++)
        {
            w.Write((byte)0xFF);                // max instances: no limit
            w.Write((ushort)0);                 // fade in (ms)
            w.Write((ushort)0);                 // fade out (ms)
            w.Write((byte)0);                   // crossfade type / instance behaviour
            w.Write((ushort)(i == 0 ? 0xFFFF : 0)); // parent category
            w.Write(ZeroDecibels);              // volume
            w.Write((byte)(i == MusicCategory ? 3 : 2)); // 2 public, 1 background music
        }
        uint variables = (uint)s.Position;
        foreach (var v in Variables)
        {
            w.Write(v.Flags); w.Write(v.Init); w.Write(v.Min); w.Write(v.Max);
        }
        uint categoryNames = (uint)s.Position;
        foreach (string name in Categories) WriteZ(w, name);
        uint variableNames = (uint)s.Position;
        foreach (var v in Variables) WriteZ(w, v.Name);

        s.Position = offsets;
        // categories, variables, ?, category name index, ?, variable name index,
        // category names, variable names, RPC curves, DSP presets, DSP parameters
        foreach (uint o in new[] { categories, variables, 0u, 0u, 0u, 0u, categoryNames, variableNames, 0u, 0u, 0u })
            w.Write(o);
        return s.ToArray();
    }

    // ---------------------------------------------------------------- XACT wave bank (.xwb)

    // WaveBank: version 46 header, 5 segments (bank data, entry metadata, seek tables, entry
    // names, wave data), 24-byte entries; the format word is decoded by WaveBank.DecodeFormat.
    static byte[] WaveBank(string bankName, int count, bool looped)
    {
        const int BankData = 52, BankDataSize = 96, EntrySize = 24, Alignment = 4;
        int metadata = BankData + BankDataSize;
        int seekTables = metadata + count * EntrySize;
        int waveData = Align(seekTables, Alignment);
        int stride = Align(WaveBytes, Alignment);
        uint format = 0u                        // codec: PCM
            | 1u << 2                           // channels
            | (uint)SampleRate << 5             // samples per second
            | 2u << 23                          // block align
            | 1u << 31;                         // 16 bits per sample

        var s = new MemoryStream();
        var w = new BinaryWriter(s);
        w.Write(Encoding.ASCII.GetBytes("WBND"));
        w.Write(46);                            // version
        w.Write(44);                            // header version
        w.Write(BankData); w.Write(BankDataSize);
        w.Write(metadata); w.Write(count * EntrySize);
        w.Write(seekTables); w.Write(0);
        w.Write(0); w.Write(0);                 // no entry names
        w.Write(waveData); w.Write(count * stride);

        w.Write(0);                             // flags: in-memory bank
        w.Write(count);
        w.Write(Fixed(bankName, 64));           // the name sound banks look the bank up by
        w.Write(EntrySize);
        w.Write(64);                            // entry name size
        w.Write(Alignment);
        w.Write(0);                             // compact format (unused)
        w.Write(0L);                            // build time

        for (int i = 0; i < count; i++)
        {
            w.Write(Samples << 4);              // flags and duration
            w.Write(format);
            w.Write(i * stride);                // offset in the wave data segment
            w.Write(WaveBytes);
            w.Write(0);                         // loop start
            w.Write(looped ? Samples : 0);      // loop length
        }
        w.Write(new byte[waveData - (int)s.Position]);
        w.Write(new byte[count * stride]);      // silence
        return s.ToArray();
    }

    // ---------------------------------------------------------------- XACT sound bank (.xsb)

    // SoundBank: header, wave bank name table, simple cues (flags + sound offset), sounds
    // (XactSound, complex: one XactClip), clip event lists (one PlayWave event, XactClip
    // event 1), cue name table. Cue i plays track i of the bank's single wave bank.
    static byte[] SoundBank(string bankName, string[] cues, int category, byte loopCount)
    {
        var s = new MemoryStream();
        var w = new BinaryWriter(s);
        w.Write(Encoding.ASCII.GetBytes("SDBK"));
        w.Write((ushort)46);                    // tool version
        w.Write((ushort)43);                    // format version
        w.Write((ushort)0);                     // crc (not checked)
        w.Write(0u); w.Write(0u);               // last modified
        w.Write((byte)1);                       // platform
        w.Write((ushort)cues.Length);           // simple cues
        w.Write((ushort)0);                     // complex cues
        w.Write((ushort)0);                     // unknown
        w.Write((ushort)cues.Length);           // total cues
        w.Write((byte)1);                       // wave banks
        w.Write((ushort)cues.Length);           // sounds
        long nameLength = s.Position;
        w.Write((ushort)0);                     // cue name table length, patched below
        w.Write((ushort)0);                     // unknown
        long offsets = s.Position;              // 10 offsets, patched below
        for (int i = 0; i < 10; i++) w.Write(0u);
        w.Write(Fixed(bankName, 64));

        uint waveBankNames = (uint)s.Position;
        w.Write(Fixed(bankName, 64));

        var soundAt = new uint[cues.Length];
        var clipEventsAt = new long[cues.Length];
        for (int i = 0; i < cues.Length; i++)
        {
            soundAt[i] = (uint)s.Position;
            w.Write((byte)1);                   // flags: complex sound (clips), no RPC, no DSP
            w.Write((ushort)category);
            w.Write(ZeroDecibels);              // volume
            w.Write((short)0);                  // pitch
            w.Write((byte)0);                   // priority
            w.Write((ushort)0);                 // unknown
            w.Write((byte)1);                   // clips
            w.Write(ZeroDecibels);              // clip volume
            clipEventsAt[i] = s.Position;
            w.Write(0u);                        // clip events offset, patched below
            w.Write((ushort)0);                 // filter flags: off
            w.Write((ushort)0);                 // filter frequency
        }
        for (int i = 0; i < cues.Length; i++)
        {
            Patch(s, clipEventsAt[i], (uint)s.Position);
            w.Write((byte)1);                   // events
            w.Write(1u);                        // event 1 (PlayWave) at time 0
            w.Write((ushort)0);                 // random offset
            w.Write((byte)0); w.Write((byte)0); // unknown, flags
            w.Write((ushort)i);                 // track
            w.Write((byte)0);                   // wave bank index
            w.Write(loopCount);
            w.Write((ushort)0); w.Write((ushort)0); // pan angle, pan arc
        }
        uint simpleCues = (uint)s.Position;
        for (int i = 0; i < cues.Length; i++)
        {
            w.Write((byte)0);                   // flags
            w.Write(soundAt[i]);
        }
        uint cueNames = (uint)s.Position;
        byte[] names = Encoding.ASCII.GetBytes(string.Join("\0", cues) + "\0");
        w.Write(names);

        s.Position = nameLength;
        w.Write((ushort)names.Length);
        s.Position = offsets;
        // simple cues, complex cues, cue names, ?, variation tables, ?, wave bank names,
        // cue name hash table, cue name hash values, sounds
        foreach (uint o in new[] { simpleCues, 0u, cueNames, 0u, 0u, 0u, waveBankNames, 0u, 0u, soundAt[0] })
            w.Write(o);
        return s.ToArray();
    }

    // ---------------------------------------------------------------- ClipBlack effect (.xnb)

    // GLSL as MonoGame's OpenGL shaders are written: SpriteEffect's vertex shader (3.8.3)
    // writes the varyings vFrontColor (colour) and vTexCoord0; the texture is sampler ps_s0.
    const string ClipBlackPixelShader =
@"#ifdef GL_ES
precision mediump float;
precision mediump int;
#endif

uniform sampler2D ps_s0;
varying vec4 vFrontColor;
varying vec4 vTexCoord0;

void main()
{
	vec4 texel = texture2D(ps_s0, vTexCoord0.xy);
	if (max(texel.r, max(texel.g, texel.b)) < 0.02)
		discard;
	gl_FragColor = texel * vFrontColor;
}
";

    // MGFX: "MGFX", version 10, profile 0 (OpenGL), effect key; then constant buffers,
    // shaders, parameters, techniques (Effect.ReadEffect) and "MGFX" again as the tail.
    static byte[] ClipBlackMgfx()
    {
        var s = new MemoryStream();
        var w = new BinaryWriter(s);
        w.Write(0);                             // constant buffers

        w.Write(1);                             // shaders
        byte[] glsl = Encoding.ASCII.GetBytes(ClipBlackPixelShader.Replace("\r\n", "\n"));
        w.Write(false);                         // pixel shader
        w.Write(glsl.Length);
        w.Write(glsl);
        w.Write((byte)1);                       // samplers
        w.Write((byte)0);                       // Sampler2D
        w.Write((byte)0);                       // texture slot
        w.Write((byte)0);                       // sampler slot
        w.Write(false);                         // no sampler state: SpriteBatch's stays
        w.Write("ps_s0");                       // uniform name
        w.Write((byte)0);                       // parameter index (Texture)
        w.Write((byte)0);                       // constant buffers used
        w.Write((byte)0);                       // vertex attributes

        w.Write(1);                             // parameters
        w.Write((byte)3);                       // EffectParameterClass.Object
        w.Write((byte)7);                       // EffectParameterType.Texture2D
        w.Write("Texture");
        w.Write("");                            // semantic
        w.Write(0);                             // annotations
        w.Write((byte)0); w.Write((byte)0);     // rows, columns
        w.Write(0); w.Write(0);                 // elements, struct members

        w.Write(1);                             // techniques
        w.Write("ClipBlack");
        w.Write(0);                             // annotations
        w.Write(1);                             // passes
        w.Write("Pass1");
        w.Write(0);                             // annotations
        w.Write(-1);                            // no vertex shader
        w.Write(0);                             // pixel shader 0
        w.Write(false); w.Write(false); w.Write(false); // no blend, depth, rasterizer state
        w.Write(Encoding.ASCII.GetBytes("MGFX")); // tail
        byte[] body = s.ToArray();

        var m = new MemoryStream();
        var h = new BinaryWriter(m);
        h.Write(Encoding.ASCII.GetBytes("MGFX"));
        h.Write((byte)10);                      // MGFX version
        h.Write((byte)0);                       // profile: OpenGL
        h.Write(Fnv1a(body));                   // effect key (the device's effect cache key)
        h.Write(body);
        return m.ToArray();
    }

    // XNB: "XNB", platform 'd' (DesktopGL), version 5, flags 0, file size; one type reader;
    // no shared resources; the object (reader 1): int32 length + MGFX bytes (EffectReader).
    static byte[] EffectXnb(byte[] mgfx)
    {
        var s = new MemoryStream();
        var w = new BinaryWriter(s);
        w.Write(Encoding.ASCII.GetBytes("XNBd"));
        w.Write((byte)5);
        w.Write((byte)0);
        w.Write(0);                             // file size, patched below
        w.Write7BitEncodedInt(1);
        w.Write("Microsoft.Xna.Framework.Content.EffectReader, Microsoft.Xna.Framework.Graphics, Version=4.0.0.0, Culture=neutral, PublicKeyToken=842cf8be1de50553");
        w.Write(0);                             // reader version
        w.Write7BitEncodedInt(0);               // shared resources
        w.Write7BitEncodedInt(1);               // type reader 1
        w.Write(mgfx.Length);
        w.Write(mgfx);
        Patch(s, 6, (uint)s.Length);
        return s.ToArray();
    }

    // ---------------------------------------------------------------- PNG placeholders

    static uint TitleSafe(int x, int y)
    {
        const int W = 1920, H = 1080, Frame = 4;
        int left = W / 20, top = H / 20, right = W - left, bottom = H - top;
        bool inside = x >= left && x < right && y >= top && y < bottom;
        if (!inside) return 0x80808080u;        // shaded margin (RGBA)
        bool edge = x < left + Frame || x >= right - Frame || y < top + Frame || y >= bottom - Frame;
        return edge ? 0xFF0000FFu : 0u;         // red frame, transparent inside
    }

    // RGBA 8-bit PNG; pixel(x, y) returns 0xRRGGBBAA.
    static byte[] Png(int width, int height, Func<int, int, uint> pixel)
    {
        var raw = new byte[height * (1 + width * 4)];
        for (int y = 0, i = 0; y < height; y++)
        {
            raw[i++] = 0;                       // filter: none
            for (int x = 0; x < width; x++, i += 4)
            {
                uint p = pixel(x, y);
                raw[i] = (byte)(p >> 24); raw[i + 1] = (byte)(p >> 16);
                raw[i + 2] = (byte)(p >> 8); raw[i + 3] = (byte)p;
            }
        }
        var z = new MemoryStream();
        using (var zlib = new ZLibStream(z, CompressionLevel.SmallestSize, true)) zlib.Write(raw);

        var header = new byte[13];
        BigEndian(header, 0, (uint)width); BigEndian(header, 4, (uint)height);
        header[8] = 8; header[9] = 6;           // 8 bits, RGBA

        var png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        Chunk(png, "IHDR", header);
        Chunk(png, "IDAT", z.ToArray());
        Chunk(png, "IEND", Array.Empty<byte>());
        return png.ToArray();
    }

    static void Chunk(Stream png, string type, byte[] data)
    {
        var buf = new byte[12 + data.Length];
        BigEndian(buf, 0, (uint)data.Length);
        Encoding.ASCII.GetBytes(type).CopyTo(buf, 4);
        data.CopyTo(buf, 8);
        BigEndian(buf, 8 + data.Length, Crc32(buf, 4, 4 + data.Length));
        png.Write(buf);
    }

    static uint Crc32(byte[] data, int offset, int count)
    {
        uint crc = 0xFFFFFFFFu;
        for (int i = offset; i < offset + count; i++)
        {
            crc ^= data[i];
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
        }
        return ~crc;
    }

    // ---------------------------------------------------------------- helpers

    static void BigEndian(byte[] b, int at, uint v)
    {
        b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
    }

    static void Patch(MemoryStream s, long at, uint value)
    {
        long end = s.Position;
        s.Position = at;
        s.Write(BitConverter.GetBytes(value));
        s.Position = end;
    }

    static void WriteZ(BinaryWriter w, string text)
    {
        w.Write(Encoding.ASCII.GetBytes(text));
        w.Write((byte)0);
    }

    static byte[] Fixed(string text, int size)
    {
        var b = new byte[size];
        Encoding.ASCII.GetBytes(text).CopyTo(b, 0);
        return b;
    }

    static int Align(int value, int alignment) => (value + alignment - 1) / alignment * alignment;

    static int Fnv1a(byte[] data)
    {
        uint h = 2166136261u;
        foreach (byte b in data) h = (h ^ b) * 16777619u;
        return (int)h;
    }
}
