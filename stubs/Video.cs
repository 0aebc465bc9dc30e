// Stand-in for video playback (Microsoft.Xna.Framework.Media.Video and VideoPlayer), which MonoGame
// DesktopGL does not implement. A video is a blank placeholder of a size and a duration, loaded
// through Content ("Video/<name>.xnb", read by VideoPlaceholderReader); the player only keeps the
// clock: Playing until the duration has passed, then Stopped (IsLooped starts it again), and
// GetTexture gives a blank frame of the video's size.
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public class Video
    {
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public TimeSpan Duration { get; internal set; }
        internal GraphicsDevice graphicsDevice;
        internal Texture2D blankFrame;
    }

    public class VideoPlaceholderReader : ContentTypeReader<Video>
    {
        protected override Video Read(ContentReader input, Video existingInstance)
        {
            Video video = new Video();
            video.Width = input.ReadInt32();
            video.Height = input.ReadInt32();
            video.Duration = TimeSpan.FromMilliseconds(input.ReadInt32());
            IGraphicsDeviceService service = (IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            if (service != null) video.graphicsDevice = service.GraphicsDevice;
            return video;
        }
    }

    public class VideoPlayer
    {
        private Video video;
        private readonly Stopwatch clock = new Stopwatch();
        private bool isPlaying = false;

        public bool IsLooped { get; set; }

        public MediaState State
        {
            get
            {
                if (isPlaying && clock.Elapsed >= video.Duration)
                {
                    if (IsLooped) clock.Restart();
                    else { isPlaying = false; clock.Stop(); }
                }
                return isPlaying ? MediaState.Playing : MediaState.Stopped;
            }
        }

        public TimeSpan PlayPosition
        {
            get { return video == null ? TimeSpan.Zero : (clock.Elapsed < video.Duration ? clock.Elapsed : video.Duration); }
        }

        public void Play(Video newVideo)
        {
            video = newVideo;
            isPlaying = true;
            clock.Restart();
        }

        public void Stop()
        {
            isPlaying = false;
            clock.Reset();
        }

        public Texture2D GetTexture()
        {
            if (video.blankFrame == null && video.graphicsDevice != null)
            {
                video.blankFrame = new Texture2D(video.graphicsDevice, video.Width, video.Height);
                video.blankFrame.SetData(new Color[video.Width * video.Height]);
            }
            return video.blankFrame;
        }
    }
}
