// Stand-in for Google Play Games saved games (GooglePlayGames.BasicApi.SavedGame): saved games are files under Application.persistentDataPath/SavedGames.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SelectUIStatus { SavedGameSelected, UserClosedUI }
    /// <summary>
    /// Only Success is kept, and every call here reports it, while the real enum also has error
    /// statuses.
    /// </summary>
    public enum SavedGameRequestStatus { Success }
    public enum ConflictResolutionStrategy { UseLongestPlaytime }

    /// <summary>
    /// Only two members are kept, while the real interface also has IsOpen, Description and
    /// LastModifiedTimestamp.
    /// </summary>
    public interface ISavedGameMetadata
    {
        string Filename { get; }
        TimeSpan TotalTimePlayed { get; }
    }

    public class SavedGameMetadataUpdate
    {
        internal TimeSpan? playedTime;
        internal string description;

        public class Builder
        {
            readonly SavedGameMetadataUpdate update = new SavedGameMetadataUpdate();
            public Builder WithUpdatedPlayedTime(TimeSpan time) { update.playedTime = time; return this; }
            public Builder WithUpdatedDescription(string text) { update.description = text; return this; }
            public SavedGameMetadataUpdate Build() { return update; }
        }
    }

    public interface ISavedGameClient
    {
        void ShowSelectSavedGameUI(string title, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy strategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> callback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate update, byte[] data, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    class SavedGameMetadata : ISavedGameMetadata
    {
        public string Filename { get; set; }
        public TimeSpan TotalTimePlayed { get; set; }
        public string Description { get; set; }
    }

    // Each saved game is <name>.bin (data) and <name>.meta (played time in ticks, then the description).
    class SavedGameClient : ISavedGameClient
    {
        static string Folder { get { return Path.Combine(Application.persistentDataPath, "SavedGames"); } }

        static SavedGameMetadata Read(string filename)
        {
            var meta = new SavedGameMetadata { Filename = filename };
            var path = Path.Combine(Folder, filename + ".meta");
            if (filename.Length > 0 && File.Exists(path))
            {
                var lines = File.ReadAllLines(path);
                meta.TotalTimePlayed = TimeSpan.FromTicks(long.Parse(lines[0]));
                meta.Description = lines.Length > 1 ? lines[1] : string.Empty;
            }
            return meta;
        }

        // The player picks the most recent saved game; with none, a new slot when creating is offered, else the UI is closed.
        public void ShowSelectSavedGameUI(string title, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback)
        {
            var latest = Directory.Exists(Folder) ? new DirectoryInfo(Folder).GetFiles("*.bin").OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault() : null;
            var meta = latest != null ? Read(Path.GetFileNameWithoutExtension(latest.Name)) : showCreateSaveUI ? Read(string.Empty) : null;
            Debug.Log("Play Games saved game UI '" + title + "': " + (meta == null ? "closed" : meta.Filename.Length == 0 ? "new save" : meta.Filename + " (" + meta.Description + ")"));
            callback(meta == null ? SelectUIStatus.UserClosedUI : SelectUIStatus.SavedGameSelected, meta);
        }

        /// <summary>
        /// The source and strategy are ignored and nothing is opened: the metadata is read from
        /// disk and returned at once, while the real client opens the saved game on the server.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy strategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            callback(SavedGameRequestStatus.Success, Read(filename));
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> callback)
        {
            var path = Path.Combine(Folder, metadata.Filename + ".bin");
            callback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate update, byte[] data, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            var meta = Read(metadata.Filename);
            if (update.playedTime.HasValue) meta.TotalTimePlayed = update.playedTime.Value;
            if (update.description != null) meta.Description = update.description;
            Directory.CreateDirectory(Folder);
            File.WriteAllBytes(Path.Combine(Folder, meta.Filename + ".bin"), data);
            File.WriteAllLines(Path.Combine(Folder, meta.Filename + ".meta"), new[] { meta.TotalTimePlayed.Ticks.ToString(), meta.Description ?? string.Empty });
            callback(SavedGameRequestStatus.Success, meta);
        }
    }
}
