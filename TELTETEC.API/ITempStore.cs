using System;
using System.IO;

namespace TELTETEC.API
{
    /// <summary>
    /// The TempStore class lets you create a temporary file collection that can be processed in the Templater (or be further transfered
    /// to the fileprovider).
    /// </summary>
    public interface ITempStore
    {
        /// <summary>
        /// Adds a filecollection to this temporary store
        /// </summary>
        void Create(FileCollection collection);

        /// <summary>
        /// Removes a temporary filecollection
        /// </summary>
        void Clear(Guid collectionId);

        /// <summary>
        /// Gets a stored FileCollection
        /// </summary>
        FileCollection Get(Guid collectionId);

        /// <summary>
        /// Opens a stream to read the file
        /// </summary>
        Stream OpenRead(Guid collectionId, int fileId);

        /// <summary>
        /// Reads a part of a file that has been uploaded using block upload
        /// </summary>
        byte[] ReadPart(Guid collectionId, long collectionOffset, int count);

        /// <summary>
        /// Works in time-limited passes: globalOffset and transferIdIn resume a move, and
        /// fileIndex, lengthWritten and transferId report where this pass stopped.
        /// </summary>
        void MoveToFileStorage(Guid collectionId, string transferIdIn, ISession session, long globalOffset, int maxDurationMs, string storageId, string targetFolderPath, bool ignoreFolders, out int fileIndex, out long lengthWritten, out string transferId);

        /// <summary>
        /// Moves files from fromIndex onward until maxDurationMs runs out; the returned paths cover
        /// only the files moved in this pass.
        /// </summary>
        ContentPropertyPath[] MoveToInnerContentFolder(ISession session, ContentPropertyPath propertyPath, Guid collectionId, int fromIndex, int maxDurationMs, bool autoCrop);

        /// <summary>
        /// Like the other moves, this is bounded by maxDurationMs, so callers repeat it with a
        /// later fromIndex until every file is moved.
        /// </summary>
        ContentPropertyPath[] MoveToFileLibrary(ISession session, Guid folderGuid, Guid collectionId, int fromIndex, bool overwrite, bool ignoreFolders, int maxDurationMs, bool autoCrop);
        /// <summary>
        /// Moves the single file at fileIndex into one property; keepOldFile decides whether the
        /// value it replaces is kept.
        /// </summary>
        void MoveToFileProperty(ISession session, ContentPropertyPath propertyPath, Guid collectionId, int fileIndex, bool autoCrop, bool keepOldFile);
        /// <summary>
        /// The collectionOffset counts across the whole collection, which is the same offset
        /// ReadPart takes.
        /// </summary>
        void WritePart(Guid collectionId, byte[] bytes, int length, long collectionOffset);
    }
}
