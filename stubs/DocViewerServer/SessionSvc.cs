// Stand-in for the DocViewer session service (see DocViewerServer.cs): the sessions, kept in memory. No user
// works on them here, so a session ends with its documents as they were given (none assembled) and no package
// selected.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using CalreNex.Osprey.DocViewerInterface.Contracts.Data;
using CalreNex.Osprey.DocViewerInterface.Contracts.Operation;

namespace DocViewerServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class SessionSvc : ISessionSvc
    {
        private readonly ConcurrentDictionary<string, Session> sessions_ = new ConcurrentDictionary<string, Session>();

        public BeginSessionResult BeginSession(string txn, List<Document> docs, List<Package> packages, string redirectOnCompletionUrl)
        {
            return Begin(new Session { Txn = txn, Documents = docs, Packages = packages, RedirectOnCompletionUrl = redirectOnCompletionUrl });
        }

        public BeginSessionResult BeginSessionWithREQ(string reqData, string txn, string overrideDictionary, string dataExtension, bool emitDebugInfo, string redirectOnCompletionUrl)
        {
            return Begin(new Session { REQ = reqData, Txn = txn, Extension = dataExtension, RedirectOnCompletionUrl = redirectOnCompletionUrl });
        }

        private BeginSessionResult Begin(Session session)
        {
            session.Id = Guid.NewGuid().ToString();
            session.Status = StatusEnum.InProgress;
            sessions_[session.Id] = session;
            return new BeginSessionResult { SessionId = session.Id, RedirectUrl = session.RedirectOnCompletionUrl };
        }

        public EndSessionResult EndSession(string sessionId)
        {
            Session session;
            if (sessionId == null || !sessions_.TryRemove(sessionId, out session)) {
                return new EndSessionResult { Error = "No session " + sessionId, ErrorId = "UnknownSession" };
            }
            return new EndSessionResult {
                Txn = session.Txn,
                Documents = (session.Documents ?? new List<Document>())
                    .Select(d => new DocumentResult { Id = d.Id, InstanceDisplayName = d.InstanceDisplayName, IsCompleted = d.Complete })
                    .ToList(),
                Status = StatusEnum.Complete
            };
        }
    }
}
