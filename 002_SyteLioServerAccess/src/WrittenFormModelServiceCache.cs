/*
 * Forwards written-form model calls to one service proxy built from a URL and a user's
 * credentials. Every public method passes its arguments straight through and returns the proxy's
 * result unchanged, so the instance holds no state beyond that proxy.
 */
using System;
using System.Net;

namespace SyteLio.ServerAccess {
    public class WrittenFormModelServiceCache {
        WSWrittenFormModelServiceImplService writtenFormModelService_;
        public WrittenFormModelServiceCache(String url, String userId, String userPwd) {
            this.writtenFormModelService_ = new WSWrittenFormModelServiceImplService(url);
            // The same credentials are used for every call made through this instance.
            this.writtenFormModelService_.Credentials = new NetworkCredential(userId, userPwd);
            this.writtenFormModelService_.PreAuthenticate = true;
        }

        public String retrieveWrittenFormModel(ObjectId serviceOid) {
            return this.writtenFormModelService_.retrieveWrittenFormModel(serviceOid);
        }
        public String retrieveHierarchicalWrittenFormModel(ObjectId serviceOid) {
            return this.writtenFormModelService_.retrieveHierarchicalWrittenFormModel(serviceOid);
        }
        public void installWrittenFormModel(ObjectId serviceOid, String wmf) {
            this.writtenFormModelService_.installWrittenFormModel(serviceOid, wmf);
        }
        /// <summary>
        /// The sentences array and the wfr string reach the service as given; nothing here checks
        /// them for null.
        /// </summary>
        public String apply(ObjectId oid, String [] sentences, String wfr) {
            return this.writtenFormModelService_.apply(oid, sentences, wfr);
        }
    }
}
