// Stands in for Plugin.SimpleAudioPlayer: a player that loads and "plays" nothing audible.
namespace Plugin.SimpleAudioPlayer
{
    public interface ISimpleAudioPlayer
    {
        bool Load(string fileName);

        void Play();
    }

    public static class CrossSimpleAudioPlayer
    {
        public static ISimpleAudioPlayer Current { get; } = new SilentPlayer();

        class SilentPlayer : ISimpleAudioPlayer
        {
            public bool Load(string fileName)
            {
                return true;
            }

            /// <summary>
            /// Plays no sound in this stub, unlike the plugin.
            /// </summary>
            public void Play()
            {
            }
        }
    }
}
