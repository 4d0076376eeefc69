/*
 * Sends a file collection by id and runs JavaScript in a given session.
 */
using System;

namespace TELTETEC.API
{
    public interface IEditUI
    {
        void SendUserFiles(Guid fileCollectionId);

        void ExecuteJavascript(ISession session, string script);
    }
}
