/*
 * Contract for a file store, identified by id and set up through Init with a name and a config
 * string. It covers per-session read and write checks, folder and file management by path, and
 * reading through streams. It also covers paged search with a color filter, URLs, file infos and
 * sizes. Uploads are chunked: WriteInital returns a write id, and WriteAppend, WriteFinal and
 * WriteCancel take that id with the path, an offset and a length.
 */
using System.Collections.Generic;
using System.IO;

namespace TELTETEC.API
{
    public interface IFileStorage
    {
        string Id { get; }

        void Init(string id, string name, string config);
        
        string Name { get; }

        string Description { get; }

        string IconSvg { get; }

        bool SupportsThumbnails { get; }

        bool CanUseSearch { get; }
        bool CanUseSearchFilterColor { get; }
        
        bool ReadAccess(ISession session);

        bool WriteAccess(ISession session);

        /// <summary>
        /// A caller can test a temp store with this before calling MoveFromLocalTempStorage, which
        /// takes a full temp path and a destination path.
        /// </summary>
        bool CanMoveDirectlyFromLocalTempStorage(ITempStore tempstore);

        void MoveFromLocalTempStorage(string fullTempPath, string newPath);

        void DeleteFolder(string path);

        void EnsureFolder(string path);

        IEnumerable<string> GetSubFolderPaths(string path);

        bool FolderExists(string path);

        bool FileExists(string path);

        void DeleteFile(string path);

        void ChangeFilePath(string oldPath, string newPath);

        void ChangeFolderPath(string oldPath, string newPath);

        Stream FileOpenRead(string path);

        string WriteInital(string path, byte[] fileChunk, int length);

        void WriteAppend(string writeId, string path, long offset, byte[] fileChunk, int length);

        void WriteFinal(string writeId, string path, long offset, byte[] fileChunk, int length);

        void WriteCancel(string writeId, string path);

        StorageSearchResult Search(string searchString, string colorFilterValue, int pageIndex);
        
        IEnumerable<StorageFileInfo> GetFiles(string folderPath);

        string TryGetUrl(string path);
        
        StorageFileInfo[] GetFileInfos(string[] paths);
        
        long GetFileSize(string path);

        IEnumerable<StorageFilterColor> GetFilterColors();
    }
}
