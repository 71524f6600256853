// Stand-in for XNA on the phone (Microsoft.Xna.Framework: title files, sound effects, the media library)
// and for Microsoft.Devices' vibration: files beside the app, a WAVE reader that prints what it plays,
// and a media library kept in the folder that MEDIA_LIBRARY names (else MediaLibrary in the temp folder).
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Xna.Framework
{
    public static class TitleContainer
    {
        public static Stream OpenStream(string name) => File.OpenRead(Path.Combine(AppContext.BaseDirectory, name));
    }
}

namespace Microsoft.Xna.Framework.Audio
{
    public class SoundEffect
    {
        readonly int length;

        SoundEffect(int length) { this.length = length; }

        // Reads a RIFF/WAVE stream and refuses anything else.
        public static SoundEffect FromStream(Stream stream)
        {
            var header = new byte[12];
            if (stream.Read(header, 0, 12) != 12 || Encoding.ASCII.GetString(header, 0, 4) != "RIFF" || Encoding.ASCII.GetString(header, 8, 4) != "WAVE")
            {
                throw new ArgumentException("not a RIFF/WAVE stream");
            }
            return new SoundEffect(BitConverter.ToInt32(header, 4) + 8);
        }

        public SoundEffectInstance CreateInstance() => new SoundEffectInstance(length);
    }

    public class SoundEffectInstance
    {
        readonly int length;

        internal SoundEffectInstance(int length) { this.length = length; }

        public float Volume { get; set; }
        public void Play() => Console.WriteLine($"SoundEffect plays {length} bytes at volume {Volume}");
    }
}

namespace Microsoft.Xna.Framework.Media
{
    public class MediaLibrary
    {
        static string Folder => Environment.GetEnvironmentVariable("MEDIA_LIBRARY") is { Length: > 0 } folder ? folder : Path.Combine(Path.GetTempPath(), "MediaLibrary");

        public Picture[] Pictures => Directory.Exists(Folder) ? Directory.GetFiles(Folder).Select(path => new Picture(path)).ToArray() : new Picture[0];

        public Picture SavePicture(string name, Stream source)
        {
            Directory.CreateDirectory(Folder);
            var path = Path.Combine(Folder, name);
            using (var file = File.Create(path)) source.CopyTo(file);
            Console.WriteLine($"MediaLibrary saved picture {name}");
            return new Picture(path);
        }
    }

    public class Picture
    {
        readonly string path;

        internal Picture(string path) { this.path = path; }

        public Stream GetThumbnail() => File.OpenRead(path);
    }
}

namespace Microsoft.Devices
{
    public class VibrateController
    {
        public static VibrateController Default { get; } = new VibrateController();

        public void Start(TimeSpan duration) => Console.WriteLine($"Vibrate {duration.TotalMilliseconds} ms");
    }
}
