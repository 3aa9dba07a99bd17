/*
 * Chooses a playlist reader from the version attribute of the first AxUnitPlaylist element, then
 * parses the same stream again with that reader. The stream must therefore be seekable.
 */
using System;
using System.IO;
using System.Xml;

using AxUnit.Runner.Core.FileReader;

namespace AxUnit.Runner.Core.MetaData.Playlist
{
    public sealed class AxUnitPlaylistFactory
    {
        internal static Version GetPlaylistVersion(Stream playlistContent)
        {
            using (var playlistReader = XmlReader.Create(playlistContent))
            {
                playlistReader.ReadToFollowing("AxUnitPlaylist");

                var playlistAttribute = playlistReader.GetAttribute("version");
                // The stream is rewound so that the chosen reader starts at the beginning.
                // Disposing the XmlReader leaves the stream open because default reader settings
                // do not close their input.
                var _                 = playlistContent.Seek(0, SeekOrigin.Begin);

                // A missing attribute, or one without a minor part such as "2", fails TryParse and
                // falls back to 1.0.
                if (Version.TryParse(playlistAttribute, out var version))
                {
                    return version;
                }
            }

            return new Version(major: 1, minor: 0);
        }

        public static AxUnitPlaylist ReadPlaylist(Stream playlistContent)
        {
            // For example, version 2.0 or 2.1 uses the version 2 reader, and 1.5 uses the version
            // 1 reader.
            if (GetPlaylistVersion(playlistContent).CompareTo(new Version("2.0")) >= 0)
            {
                return ReadPlaylistVersion2(playlistContent);
            }

            return ReadPlaylistVersion1(playlistContent);
        }

        private static AxUnitPlaylist ReadPlaylistVersion1(Stream playlistContent)
            => PlaylistReaderV1.Read(playlistContent);

        private static AxUnitPlaylist ReadPlaylistVersion2(Stream playlistContent)
            => PlaylistReaderV2.Read(playlistContent);


        public static AxUnitPlaylist GetAllRunningPlaylist() => new AxUnitPlaylist(runAllTests: true);
    }
}
