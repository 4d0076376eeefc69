/*
 * Plain data holder for a session's user: the user's guid and name, group memberships, and flags
 * for stored, admin and edit status.
 */
using System;

namespace TELTETEC.API
{
    public class SessionUserMeta
    {
        public Guid[] Memberships;
        public bool IsStored;
        public bool IsAdmin;
        public bool IsEditUser;
        public Guid UserGuid;
        public string Name;
    }
    
}
