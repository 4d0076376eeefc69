/*
 * Talks to a site's installation handler: each call posts a binary-serialized array of username,
 * password, action name and parameters, and reads back the response body. GetObject deserializes
 * that body through AnswerBinder, throws it if it is an exception and casts it otherwise. The
 * download and extraction methods are thin wrappers over named actions. StartDownload sets the
 * flag that Download uses to choose between the multi-call and the single-call download protocol,
 * so it has to run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using TELTETEC.Common;

namespace TELTETEC
{
    public class TELTETECCom
    {
        string _url;
        string _username;
        string _password;
        bool _useOldDownload;
        public TELTETECCom(string url, string username, string password)
        {
            UriBuilder b = new UriBuilder(url);
            b.Path += "TELTETEC/Services/Installation.ashx";
            _url = b.ToString();
            _username = username;
            _password = password;
        }

        /// <summary>
        /// An answer that is an Exception is thrown, not returned, so an error the site sends back
        /// reaches the caller as an exception. Other answers are cast or unboxed to T, and a
        /// mismatch throws InvalidCastException.
        /// </summary>
        public T GetObject<T>(string action, object parameters)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new AnswerBinder();
            byte[] data = GetBytes(action, parameters);
            object o = formatter.Deserialize(new MemoryStream(data));
            if (o is Exception) 
                throw (Exception)o;
            return (T)o;
        }
        /// <summary>
        /// Lets an answer hold only the types the site sends: values, strings, arrays, a list of
        /// paths and exceptions (with their data dictionary). Any other type is refused.
        /// </summary>
        private class AnswerBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type != null && (type.IsPrimitive || type == typeof(string) || type == typeof(List<string>)
                    || typeof(Exception).IsAssignableFrom(type) || type.FullName == "System.Collections.ListDictionaryInternal"))
                    return type;
                throw new SerializationException("The answer holds a type that is not accepted: " + typeName);
            }
        }
        /// <summary>
        /// On any failure the call is repeated once with TLS 1.0. If the retry also fails, its
        /// error is dropped and the first exception is thrown. A first try that succeeds leaves the
        /// protocol setting untouched.
        /// </summary>
        public byte[] GetBytes(string action, object parameters)
        {
            try
            {
                return _getBytes(action, parameters);
            }
            catch (Exception e)
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls;
                try
                {
                    return _getBytes(action, parameters);
                }
                catch
                {
                }
                finally
                {
                    // The retry alone may use TLS 1.0; later connections go back to TLS 1.2.
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                }
                throw e;
            }
        }

        private byte[] _getBytes(string action, object parameters)
        {
            // Credentials go with every request, placed before the action and its parameters.
            object[] payLoad = new object[]
            {
                _username,
                _password,
                action,
                parameters
            };
            // A new WebClient is made for each call, and UploadData returns the response body as
            // it is.
            using (WebClient client = new WebClient())
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(stream, payLoad);
                    return client.UploadData(_url, stream.ToArray());
                }
            }
        }

        public string StartDownload( ArchiveSearcher search)
        {
            // Reset on each start, then probed: any exception from the DownloadCompleted call,
            // whether sent by the site or raised by the connection, selects DownloadOld.
            _useOldDownload = false;
            try
            {
                GetObject<bool>("DownloadCompleted", "test");
            }catch
            {
                _useOldDownload = true;
            }
            return GetObject<string>("StartDownload", search.GetInputObject());
        }

        public ArchiveSearchStatus GetSearchStatus(string id)
        {
            return ArchiveSearcher.GetStatus(GetObject<object>("GetSearchStatus", id));
        }

        /// <summary>
        /// The flag stays false until StartDownload sets it, so without that call DownloadNew is
        /// used.
        /// </summary>
        public bool Download(string id, out byte[] data, out long bytesRead, out long bytesToCompress, out List<string> failed)
        {
            if(_useOldDownload)
            {
                return DownloadOld(id, out data, out bytesRead, out bytesToCompress, out failed);
            }
            else
            {
                return DownloadNew(id, out data, out bytesRead, out bytesToCompress, out failed);
            }
        }
        public bool DownloadNew(string id, out byte[] data, out long bytesRead, out long bytesToCompress, out List<string> failed)
        {
            // DownloadBytes is read raw, not deserialized, so data is the response body itself.
            data = GetBytes("DownloadBytes", id);
            var completed = GetObject<bool>("DownloadCompleted", id);
            // Here failed is always an empty list, while DownloadOld can return null.
            failed = new List<string>();
            if (completed)
            {
                bytesToCompress = GetObject<long>("DownloadBytesToCompress", id);
                bytesRead = GetObject<long>("DownloadBytesRead", id);

                return completed;
            }
            else
            {
                bytesToCompress = 1;
                bytesRead = 1;
            }
            return completed;
        }
        public bool DownloadOld(string id, out byte[] data, out long bytesRead, out long bytesToCompress, out List<string> failed)
        {
            // One call returns bytesRead, bytesToCompress and data when the download is done, or
            // those three plus a failed list otherwise. The counts must be boxed longs.
            object[] o = GetObject<object[]>("Download", id);
            bytesRead = (Int64)o[0];
            bytesToCompress = (Int64)o[1];
            if(o.Length == 3)
            {
                data = (byte[])o[2];
                failed = null;
                return true;
            }
            else
            {
                data = (byte[])o[2];
                failed = (List<string>)o[3];
                return false;
            }
        }
        public void CancelDownload(string id)
        {
            // The bool answer is discarded, so only a thrown exception reports a failed cancel.
            GetObject<bool>("Cancel", id);
        }

        public void TestConnection()
        {
            // Returns normally on success. An unreachable site or an error the site sends back
            // surfaces as an exception.
            GetObject<string>("TestConnection", string.Empty);
        }
        public string StartDatabaseExtraction()
        {
            return GetObject<string>("StartDatabaseExtraction", null);
        }
        public DatabaseExtractionStatus GetDatabaseExtractionStatus(string id)
        {
            // The answer needs at least four items in this order. Each cast is an exact unboxing,
            // so a float in place of the double throws InvalidCastException.
            object[] o = GetObject<object[]>("GetDatabaseExtractionStatus", id);
            return new DatabaseExtractionStatus
            {
                Completed = (bool)o[0],
                ProgressInPercentage = (double)o[1],
                Caption = (string)o[2],
                Description = (string)o[3]
            };
        }
    }
}
