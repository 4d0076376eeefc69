/*
 * Per-session API for most user-facing operations. It covers language and connection identity, UI
 * configuration, and reading, querying, creating, copying and deleting content. It also covers
 * relations, file collections and file properties, image and text operations through AI methods,
 * search index access, mail, form submits, secret links, view scripts, translation, the shop,
 * image-edit tokens, workflows and scheduled tasks. Get accepts any IContentCommon, while Query,
 * QueryRelation, the OData helper and generic New require IContent. Events are queued with
 * EnqueueEvent and taken back as a list by DequeueEvents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using PropertyTypes = TELTETEC.API.PropertyTypes;

using TELTETEC.API.Analysis;
using TELTETEC.API.Analytics;
using TELTETEC.API.LinkGraph;
using TELTETEC.API.Tasks;

using TELTETEC.API.SearchIndex;
using TELTETEC.API.WorkFlow;
using TELTETEC.API.Shop;
using System.Threading.Tasks;
using System.Collections.Specialized;

namespace TELTETEC.API
{

    public interface ISession
    {
        int LCID { get; set; }
        Guid Guid { get; }
        /// <summary>
        /// Guid and SafeGuid are separate ids. LastViewSessionSafeGuid,
        /// IContextProvider.TryGetSessionBySafeId and IContentChangeEvent.SafeSourceSessionId work
        /// with the safe form.
        /// </summary>
        Guid SafeGuid { get; }
        string ConnectionId { get; set; }
        string ConnectionEventKey { get; set; }
        string GetUIConfig();
        byte[] GetUIConfigFile();
        InstallationSettings GetInstallationSettings();
        string GetUserUIConfig();
        void SetUserUIConfig(string value);
        string GetHtmlEditorSource(ContentPropertyPath path);
        void SetHtmlEditorSource(ContentPropertyPath path, string html);

        T Get<T>(ContentPath path, QueryOptions options, bool allowUnknowns) where T : IContentCommon;
        /// <summary>
        /// The single and batch forms share QueryOptions and the allowUnknowns flag. The batch form
        /// takes many ContentPath values and returns an IEnumerable&lt;T&gt;.
        /// </summary>
        IEnumerable<T> Get<T>(IEnumerable<ContentPath> paths, QueryOptions options, bool allowUnknowns) where T : IContentCommon;
        /// <summary>
        /// Returns IQueryable&lt;T&gt;, so LINQ operators compose onto it before it is enumerated.
        /// </summary>
        IQueryable<T> Query<T>(QueryOptions options) where T : IContent;
        IQueryable<T> QueryRelation<T>(ContentPath from, string property, IEnumerable<ContentPath> filter, QueryOptions options) where T : IContent;
        void EnqueueEvent(EventData eventData);

        List<EventData> DequeueEvents();

        /// <summary>
        /// The bool result reports the outcome, and the query comes back through an out parameter
        /// that must be assigned in every case.
        /// </summary>
        bool TryGetQueryFromODataFilter<T>(out IQueryable<T> query, object filter, QueryOptions options) 
            where T : IContent;

        void EmitDebugInfo(string message);

        void EmitDebugWarning(string message);

        void EmitDebugError(Exception error);

        /// <summary>
        /// Generic New takes an LCID and a preliminary flag and returns a ContentPath. The batch
        /// form takes NewContentInfo items and returns paths.
        /// </summary>
        ContentPath New<T>(int lcid, bool preliminary) where T : IContent;
        IEnumerable<ContentPath> New(IEnumerable<NewContentInfo> newContentInfo);
        bool IsAdmin();
        bool IsEditor();

        string CreateTwoFactorDeviceKey(string clientIP);

        ISearchIndex SearchIndex { get; }

        /// <summary>
        /// GetLegalActions returns a sequence of action-name sequences for the given paths. Execute
        /// takes action names, paths and contents and returns paths.
        /// </summary>
        IEnumerable<IEnumerable<string>> GetLegalActions(IEnumerable<ContentPath> paths);
        IEnumerable<ContentPath> Execute(IEnumerable<string> actions, IEnumerable<ContentPath> paths, IEnumerable<IContentCommon> contents);

        /// <summary>
        /// Five overloads select content by id, guid, IContent, many guids or many ids. In each,
        /// permanently defaults to false.
        /// </summary>
        void Delete(int id, bool permanently = false);
        void Delete(Guid guid, bool permanently = false);
        void Delete(IContent content, bool permanently = false);
        void Delete(IEnumerable<Guid> guids, bool permanently = false);
        void Delete(IEnumerable<int> ids, bool permanently = false);

        /// <summary>
        /// Both command calls take an untyped parameter array and return object.
        /// </summary>
        object ExecuteCommandProperty(ContentPropertyPath propertyPath, object[] parameters);

        object CallContentMethod(ContentPath contentPath, string methodName, object[] parameters);

        /// <summary>
        /// Relations are addressed by a property guid and a source path. ModifyRelationOrder also
        /// takes a step count and a relativeToPath.
        /// </summary>
        void DeleteRelations(Guid property, ContentPath path, IEnumerable<ContentPath> relatedPaths);

        void DeleteAllRelations(Guid property, ContentPath path);

        IEnumerable<Guid> GetNodeParents(ContentPropertyPath[] paths, QueryOptions options);

        IEnumerable<ContentPath> CreateRelations(Guid property, ContentPath path, IEnumerable<ContentPath> relatedPaths);

        void ModifyRelationOrder(Guid property, ContentPath path, IEnumerable<ContentPath> relatedPaths, int steps,
            ContentPath relativeToPath);

        Guid[] GetGroupMembers(Guid contentGuid);

        IEnumerable<Guid> CopyContents(IEnumerable<Guid> guids, IEnumerable<Guid> excludedProps);

        ContentPath GetLastViewedContentPath();
        void SetPreviewMode(ContentPath[] paths);

        Guid LastViewSessionSafeGuid { get; set; }


        /// <summary>
        /// Optional target paths and empty folders default to null. The other overload builds from
        /// paths in a storage named by id. Both return a guid of the kind WriteToFileCollection and
        /// IEditUI.SendUserFiles take.
        /// </summary>
        Guid CreateFileCollection(ContentPropertyPath[] propertyPaths, string[] targetPaths = null, string[] emptyFolders = null);

        Guid CreateFileCollection(string storageId, string[] sourcePaths, string[] targetPaths);

        /// <summary>
        /// offset and count are nullable, so they can be omitted.
        /// </summary>
        Stream GetFilePropertyStream(ContentPropertyPath propertyPath, Boolean oldVersion, long? offset, int? count);

        void RestoreOldFilePropertyVersion(ContentPropertyPath path);

        void DeleteOldFilePropertyVersion(ContentPropertyPath path);

        void SetFocusPoint(ContentPropertyPath path, float x, float y);

        void SetCropMode(ContentPropertyPath path, PropertryTypes.CropMode cropMode);

        void SetBackgroundColor(ContentPropertyPath path, string color);

        ContentPropertyPath GetContentPropertyPathFromUrl(string url);

        /// <summary>
        /// Both overloads take an offset and a maxDurationMs limit and return an int. This one also
        /// takes a transfer id and storage id, and reports fileIndex through an out parameter.
        /// </summary>
        int WriteToFileCollection(Guid collectionId, Guid transferId, long offset, int maxDurationMs, string storageId,
            out int fileIndex);

        int WriteToFileCollection(Guid collectionId, long offset, int maxDurationMs, ContentPropertyPath[] propertyPaths);

        IEnumerable<Guid> GetPropertiesToEdit(ContentPath path);

        int DeletePropertyFiles(IEnumerable<ContentPropertyPath> paths);

        ContentPath NewInner(ContentPropertyPath path, Guid classGuid);
        int DeleteInner(IEnumerable<ContentPath> paths);

        void ReferenceFileProperty(ContentPropertyPath fileProp, Guid contentFileGuid);
        void DeReferenceFileProperty(ContentPropertyPath fileProp);
        FileDetails GetFileDetails(ContentPropertyPath path);
        void SetImageFocusPointUsingAI(ContentPropertyPath path);
        void SetDefaultImageCropUsingAI(ContentPropertyPath path);
        /// <summary>
        /// Upscale and background-erase come in pairs. The path form works on a stored file
        /// property and returns nothing, while the file-name form takes bytes and returns new
        /// bytes.
        /// </summary>
        void UpscaleImageUsingAI(ContentPropertyPath path, int upscaleRatio);
        byte[] UpscaleImageUsingAI(string fileName, byte[] data, int upscaleRatio);
        void EreaseImageBgUsingAI(ContentPropertyPath path);
        byte[] EreaseImageBgUsingAI(string fileName, byte[] data);
        byte[] ColorizeImageUsingAI(string fileName, int renderFactor, byte[] data);
        byte[] RestoreImageUsingAI(string fileName, bool withScratches, byte[] data);

        string GetTextIndexContent(ContentPath path, bool protectedContent);

        string GetTextIndexProperty(ContentPropertyPath path, bool protectedContent);

        string GetAITags(ContentPropertyPath fileProp);

        string GetOCR(ContentPropertyPath fileProp);
        /// <summary>
        /// Like GetAITags and GetOCR above, but working on a file name and raw bytes instead of a
        /// file property path.
        /// </summary>
        string GetAITags(string fileName, byte[] data, int imageWidth, int imageHeight);
        string GetOCR(string fileName, byte[] data);
        double[] SuggestImageFocusPointUsingAI(string fileName, byte[] data, int imageWidth, int imageHeight);

        /// <summary>
        /// Takes a weight file and a target width and height. expectedResult, energyFuncType and
        /// forwardEnergy are nullable.
        /// </summary>
        byte[] SeamCarveImage(string fileName, byte[] data, byte[] weightFile, int newWidth, int newHeight, int? expectedResult,
            int? energyFuncType, bool? forwardEnergy);

        void SetFileDetails(ContentPropertyPath path, FileDetails details);

        void SendEmails(IEnumerable<Email> emails);

        DataTable GetFormSubmits(List<Guid> submitGuids);

        string UpdateTeltetecTagParamObjectFromDataAttrString(string url, string data);

        /// <summary>
        /// Takes a lifespan in seconds and returns a string. The two calls below work on a content
        /// guid.
        /// </summary>
        string CreateSecretContentLink(ContentPath path, int lifespanInSeconds);

        bool HasSecretContentLinks(Guid guid);

        void ClearAllSecretContentLinks(Guid guid);

        /// <summary>
        /// Returns a guid, and GetViewScript and ClearViewScript look scripts up by guid.
        /// ClearViewScript reports its result as a bool.
        /// </summary>
        Guid SetViewScript(string script, bool permanent);

        string GetViewScript(Guid guid);

        bool ClearViewScript(Guid guid);

        Dictionary<Guid, int> GetAllClassCounts(QueryOptions options);

        PropertryTypes.PasswordTestResult TestNewPassword(string password, Guid propertyGuid, Guid classGuid);

        Graph QueryContentGraph(List<ContentGraphQuery> queries, QueryOptions options);

        /// <summary>
        /// Asynchronous. When omitted, fromLCID defaults to 0 and isHtml to true.
        /// </summary>
        Task<string> Translate(string text, int toLCID, int fromLCID = 0, bool isHtml = true);

        IShopProvider Shop { get; }
        void CopyCultureData(ContentPath source, ContentPath target);

        /// <summary>
        /// Returns a string. The image-edit methods below each take a loginToken string.
        /// </summary>
        string CreateLoginToken();
        void SaveImageFileEdit(string loginToken);
        void RestoreImageFileEdit(string loginToken);
        string InitiateImageFileEdit(string loginToken, ContentPropertyPath path);
        string InitiateImageUrlEdit(string loginToken, string src, ContentPath path, string alt);
        string GetLatestResultOfImageUrlEdit(string loginToken);
        WorkFlowInfo[] GetWorkflows();

        WorkFlowDialogues[] GetDialogues();
        /// <summary>
        /// Workflow control calls address a workflow by guid.
        /// </summary>
        void TerminateWorkflow(Guid guid, string reason);
        void SendDialogueCommand(Guid guid, string command);
        void SetWorkflowBackgroundMode(Guid guid, bool inBackground);
        string GetWebformHtml(ContentPath path, NameValueCollection values, bool returnCompleteHtmlDoc);
        string GetContentCardHtml(ContentPath path, NameValueCollection values, bool returnCompleteHtmlDoc);

        /// <summary>
        /// Takes a scheduled task guid and returns a guid.
        /// </summary>
        Guid StartScheduledTask(Guid scheduledTaskGuid);

        bool CheckWorkflowTaskName(string typeName);
    }
}
