/*
 * Holds one user's session with the server: user id, password, URL prefix, domain and reported
 * service version, plus one lazily built cache object per web service. Service and servlet
 * addresses are built from the prefix and domain in the layout chosen by the static urlStyle,
 * which must be NEW or OLD before any address is requested. Each cache getter creates its object
 * on first use with the current credentials and reuses it afterwards. newPassword and logOff drop
 * all of them so the next get rebuilds with new credentials. Only the five session strings are
 * serialized, under version 0.
 */
using System;
using System.Net;
using System.IO;
using System.Web;
using System.Runtime.Serialization;

using EvnoRex;
using SyteLio.ErrorReporting;


namespace SyteLio.ServerAccess
{
	/// <summary>
	/// This holds session data for access to the SyteLio ASR server
	/// 
	/// </summary>
	/// 
	[Serializable]
	public class ServerAccess:ISerializable
	{
		/// <summary>
		/// CHECK can be assigned but makes getServicesURL and getServletURL throw, since they
		/// handle only NEW and OLD.
		/// </summary>
		public enum URLStyle 
		{
			CHECK,
			NEW,
			OLD
		}; 

		private string userId_ ;
		private string serviceVersion_;
		private string userPwd_ ;
		private string serverUrlPrefix_;
		private string domain_;
		/// <summary>
		/// Static, so one style is shared by every instance; it is not serialized.
		/// </summary>
		private static URLStyle urlStyle_;
		private ServiceCatalogServiceCache serviceCatalogServiceCache_ = null;
		private CatalogServiceCache catalogServiceCache_ = null;
		private TranscriberSetCache transcriberSetCache_ = null;
		private AuthorServiceCache authorServiceCache_ = null;
		
		private RelatedEntitySetCache relatedEntitySetCache_ = null;
		private DepartmentSetServiceCache departmentSetServiceCache_ = null;
		private FacilitySetServiceCache facilitySetServiceCache_ = null;
		private JobControlCache jobControlCache_ = null;
		private NormalTextRepositoryServiceCache normalTextRepositoryCache_ = null;
		private DocumentModelRepositoryServiceCache documentModelRepositoryServiceCache_ = null;
		private DocumentRepositoryServiceCache documentRepositoryServiceCache_ = null;
		private UserManagerServiceCache userManagerServiceCache_ = null;
		private CustomerSetCache customerSetServiceCache_ = null;
		private AnalysisEngineServiceCache analysisEngineServiceCacheCache_ = null;
		private VocabularyCache vocabularyCache_ = null;
		/// <summary>
		/// Row limit passed to the job queries; it is not serialized, so a deserialized object
		/// starts again at 200.
		/// </summary>
		private int maxDocument_ = 200;
		private WrittenFormModelServiceCache wfmCache_ = null;
		
		public ServerAccess(string userId,string userPwd,string serverUrlPrefix,string domain)
		{
			this.userId_ = userId;
			this.userPwd_ = userPwd;
			this.serverUrlPrefix_ = serverUrlPrefix;
			this.domain_ = domain;
			this.serviceVersion_ = "0.0.0";
		}
		
		/// <summary>
		/// Called by the formatter on deserialization; field initializers still run, so every cache
		/// starts null and is built on first use. Any stored version other than 0 is rejected.
		/// </summary>
		public ServerAccess(SerializationInfo info, StreamingContext ctxt)
		{
			int version = (int)info.GetValue("version", typeof(int));
			if (version != 0)
			{
				throw new Exception("ServerAccess unexpected serialization version number "+version);
			}

			this.userId_ = (string)info.GetValue("userId", typeof(string));
			this.userPwd_ = (string)info.GetValue("userPwd", typeof(string));
			this.serverUrlPrefix_ = (string)info.GetValue("serverUrlPrefix", typeof(string));
			this.domain_ = (string)info.GetValue("domain", typeof(string));
			this.serviceVersion_ = (string)info.GetValue("serviceVersion", typeof(string));
		}
		public void newPassword(string pwd)
		{
			this.userPwd_ = pwd;
			
			//To update authentication information, get rid of anything with a connection object
			this.serviceCatalogServiceCache_ = null;
			this.transcriberSetCache_ = null;
			this.authorServiceCache_ = null;
			this.departmentSetServiceCache_ = null;
			this.facilitySetServiceCache_ = null;
			this.jobControlCache_ = null;
			this.normalTextRepositoryCache_ = null;
			this.documentModelRepositoryServiceCache_ = null;
			this.documentRepositoryServiceCache_ = null;
			this.userManagerServiceCache_ = null;
			this.customerSetServiceCache_ = null;
			this.catalogServiceCache_ = null;
			this.vocabularyCache_ = null;
			this.analysisEngineServiceCacheCache_ = null;
			this.relatedEntitySetCache_ = null;
			this.wfmCache_ = null;
		}
		/// <summary>
		/// Writes the same keys that the deserializing constructor reads, including the password;
		/// the two must stay matched, and that constructor accepts only version 0.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			int version = 0;
			info.AddValue("version",version);
			info.AddValue("userId",this.userId_);
			info.AddValue("userPwd",this.userPwd_);
			info.AddValue("serverUrlPrefix",this.serverUrlPrefix_);
			info.AddValue("domain",this.domain_);
			info.AddValue("serviceVersion",this.serviceVersion_);
		}



		public int getMaxDocument()
		{
			return (this.maxDocument_);
		}
		public void setMaxDocument(int max)
		{
			this.maxDocument_ = max;
		}
		public bool isInternalVersionAtLeast(int requestedInternalVersion)
		{
			string serverVersion = this.getServiceVersion();
			string [] versionStrings = serverVersion.Split(new char [] {'.'});
			if (versionStrings.Length < 4)
			{
				return false;
			}
			int serverInternalVersion = Convert.ToInt32(versionStrings[2]);
			if (requestedInternalVersion <= serverInternalVersion)
			{
				return true;
			}
			return false;
		}
		public string getServiceVersion()
		{
			return this.serviceVersion_;
		}
		public void setServiceVersion(string version)
		{
			this.serviceVersion_ = version;
		}
		public string getUserId()
		{
			return (this.userId_);
		}
		public void logOff()
		{
			// The cached proxies are cleared through newPassword, so none keeps the earlier
			// credentials.
			this.userId_ = "";
			this.newPassword("");
		}
		public string getUserPwd()
		{
			return (this.userPwd_);
		}
		public string getServerUrlPrefix()
		{
			return (this.serverUrlPrefix_);
		}
		public string getDomain()
		{
			return (this.domain_);
		}
		/// <summary>
		/// Uses the OLD layout whatever urlStyle is set to; both ids are URL-encoded because they
		/// are placed in the query string.
		/// </summary>
		public string getBundleURL(BundleDescriptor bundle)
		{
			return serverUrlPrefix_ + domain_ + "/bundle?serviceId=" + HttpUtility.UrlEncode(ObjectIdTools.toString(bundle.serviceId)) + "&objectId=" + HttpUtility.UrlEncode(ObjectIdTools.toString(bundle.objectId));
		}
		/// <summary>
		/// With prefix P and domain D, "JobControl" becomes P + "cds/services/JobControl?ID=" + D
		/// under NEW and P + D + "/services/JobControl" under OLD. The prefix is joined with no
		/// separator, so it has to end with one.
		/// </summary>
		private string getServicesURL(string service)
		{
			if (ServerAccess.urlStyle == URLStyle.NEW)
			{	
				return serverUrlPrefix_ + "cds/services/"+service+"?ID="+domain_;
			}
			else if (ServerAccess.urlStyle == URLStyle.OLD)
			{
				return serverUrlPrefix_ + domain_ + "/services/"+service;
			}
			throw new Exception("URL style is not set!");
		}
		private string getServletURL(string servlet)
		{
			if (ServerAccess.urlStyle == URLStyle.NEW)
			{	
				// A servlet name that already has a query string gets the domain as an extra
				// parameter, so "streaming?jobId=J&startByte=0" ends with "&startByte=0&ID=" + D.
				if (servlet.IndexOf("?") > -1)
				{
					return serverUrlPrefix_ + "cds/"+servlet+"&ID="+domain_;
				}
				else
				{
					return serverUrlPrefix_ + "cds/"+servlet+"?ID="+domain_;
				}
			}
			else if (ServerAccess.urlStyle == URLStyle.OLD)
			{
				return serverUrlPrefix_ + domain_ + "/"+servlet;
			}
			throw new Exception("URL style is not set!");
		}
		public static URLStyle urlStyle
		{
			get{return(ServerAccess.urlStyle_);}
			set{ServerAccess.urlStyle_ = value;}
		}



		public Job[] getJobsDesc(TimeInterval ti, int[] jobFilter, ObjectId[] authors)
		{
			try
			{
				// Queries through the job control of the ServerAccess held by the config dialog
				// singleton rather than this instance's own cache, while the row limit comes from
				// this instance's maxDocument_.
				JobControlCache jcontrol = ServerAccessConfigDialog.getSingleton().getServerAccess().getJobControl();
				return (jcontrol.getJobsMultipleStates(ti,jobFilter, authors,this.maxDocument_));
			}
			catch (Exception e)
			{	
				// A thread abort shows no message box; other exceptions show their full text, and
				// null is returned.
				if (!(e is System.Threading.ThreadAbortException))
				{
					EvnoRex.Controls.TopMostOkMessageBox.Show(e.ToString());
				}
				return null;
			}
		}

		public JobStatus[] getJobs(TimeInterval ti, int[] jobFilter, ObjectId [] authors)
		{
			try
			{
				JobControlCache jcontrol = ServerAccessConfigDialog.getSingleton().getServerAccess().getJobControl();
				JobStatus[] descriptors = jcontrol.listJobsMultipleStates(ti,jobFilter,authors,this.maxDocument_);
				return (descriptors);
			}
			catch (Exception e)
			{	
				if (!(e is System.Threading.ThreadAbortException))
				{
					EvnoRex.Controls.TopMostOkMessageBox.Show(e.ToString());
				}
				return null;
			}
		}
		public Stream getAudioStream(ObjectId jobId, int startByte)
		{
			// There is no try block here, so failures from GetResponse reach the caller. The
			// returned stream belongs to the caller, who has to close it to release the response.
			WebRequest request = WebRequest.Create(getServletURL("streaming?jobId="+ObjectIdTools.toString(jobId)+"&startByte="+startByte));
			// If required by the server, set the credentials.
			request.Credentials = new NetworkCredential(this.userId_,this.userPwd_);
	
			Stream resStream = request.GetResponse().GetResponseStream();
			return (resStream);
		}
		// Sorta like above but is for use by the driver app
		public string getAudioURL(ObjectId jobId)
		{
			// Same address with startByte fixed at 0; no credentials are attached, since only the
			// string is returned.
			return getServletURL("streaming?jobId="+ObjectIdTools.toString(jobId)+"&startByte="+0);
		}
		public MediaTools getMediaTools(string url)
		{
			MediaTools mediaTools = new MediaTools(url);
			mediaTools.Credentials = new NetworkCredential(this.userId_,this.userPwd_);
			// The timeout comes from the "Timeout" setting with "60000" passed as the fallback; a
			// non-numeric value throws to the caller.
			mediaTools.Timeout = Convert.ToInt32(EvnoRex.ConfigurationManager.ConfigReader.GetValue("Timeout","60000"));
			return (mediaTools);
		}

		public MediaTools getMediaTools()
		{
			String url =  getServletURL("repository");
			return(getMediaTools(url));
		}
		public MediaTools getLiveMediaTools()
		{
			String url =  getServletURL("live");
			return(getMediaTools(url));
		}

		/// <summary>
		/// Builds a new proxy on every call instead of caching it, so newPassword has nothing to
		/// clear for it; a failure is reported and gives null.
		/// </summary>
		public WSMediaRepositoryImplService getMediaRepository()
		{
			try
			{
				WSMediaRepositoryImplService mediaRepository = new WSMediaRepositoryImplService(getServicesURL("MediaRepository"));
				mediaRepository.Credentials = new NetworkCredential(this.userId_,this.userPwd_);
				mediaRepository.PreAuthenticate = true;
				return (mediaRepository);

			}
			catch (Exception e)
			{
				EvnoRex.Controls.Util.ShowWarningOnInternetException(e,true);
				ErrorUtil.ReportSilentException(e);
				return(null);
			}
		}
		/// <summary>
		/// Like the other cache getters below, builds the object once and reuses it until
		/// newPassword clears it; an unset urlStyle makes getServicesURL throw to the caller.
		/// </summary>
		public WrittenFormModelServiceCache getWrittenFormServiceCache()
		{
			if (this.wfmCache_ == null)
			{
				this.wfmCache_ = new WrittenFormModelServiceCache(getServicesURL("WrittenFormModelService"), userId_, userPwd_);
			}
			return(this.wfmCache_);
		}
		
		public RelatedEntitySetCache RelatedEntitySetService()
		{
			if (this.relatedEntitySetCache_ == null)
			{
				this.relatedEntitySetCache_ = new RelatedEntitySetCache(getServicesURL("RelatedEntitySet"), userId_, userPwd_);
			}
			return(this.relatedEntitySetCache_);
		}
		public AuthorServiceCache getAuthorService()
		{
			if (this.authorServiceCache_ == null)
			{
				// The author cache is given two service addresses, one for AuthorSet and one for
				// AuthorControl.
				this.authorServiceCache_ = new AuthorServiceCache(getServicesURL("AuthorSet"), getServicesURL("AuthorControl"), userId_, userPwd_);
			}
			return(this.authorServiceCache_);
		}
		public DepartmentSetServiceCache getDepartmentService()
		{
			if (this.departmentSetServiceCache_ == null)
			{
				this.departmentSetServiceCache_ = new DepartmentSetServiceCache(getServicesURL("DepartmentSet"), userId_, userPwd_);
			}
			return(this.departmentSetServiceCache_);
		}
		public CustomerSetCache getCustomerSetService()
		{
			if (this.customerSetServiceCache_ == null)
			{
				this.customerSetServiceCache_ = new CustomerSetCache(getServicesURL("CustomerSet"), userId_, userPwd_);
			}
			return(this.customerSetServiceCache_);
		}
		

		public FacilitySetServiceCache getFacilityService()
		{
			if (this.facilitySetServiceCache_ == null)
			{
				this.facilitySetServiceCache_ = new FacilitySetServiceCache(getServicesURL("FacilitySet"), userId_, userPwd_);
			}
			return(this.facilitySetServiceCache_);
		}
		public JobControlCache getJobControl()
		{
			if (this.jobControlCache_ == null)
			{
				this.jobControlCache_ = new JobControlCache(getServicesURL("JobControl"), userId_, userPwd_);
			}
			return(this.jobControlCache_);
		}
		public NormalTextRepositoryServiceCache getNormalTextRepository()
		{
			if (this.normalTextRepositoryCache_ == null)
			{
				this.normalTextRepositoryCache_ = new NormalTextRepositoryServiceCache(getServicesURL("NormalTextRepository"), userId_, userPwd_);
			}
			return(this.normalTextRepositoryCache_);
		}


		/// <summary>
		/// Any failure, including an unset urlStyle, returns null instead of throwing and stores no
		/// cache, so the next call tries again.
		/// </summary>
		public AnalysisEngineServiceCache getAnalysisEngineService()
		{
			try
			{
				if (this.analysisEngineServiceCacheCache_ == null)
				{
					this.analysisEngineServiceCacheCache_ = new AnalysisEngineServiceCache(getServicesURL("AnalysisEngineService"), userId_, userPwd_);
				}
				return(this.analysisEngineServiceCacheCache_);

			}
			catch (Exception)
			{
				return(null);
			}
		}
		public VocabularyCache getVocabularyCache()
		{
			try
			{
				// Same null-on-failure behavior as getAnalysisEngineService.
				if (this.vocabularyCache_ == null)
				{
					this.vocabularyCache_ = new VocabularyCache(getServicesURL("Vocabulary"), userId_, userPwd_);
				}
				return(this.vocabularyCache_);

			}
			catch (Exception)
			{
				return(null);
			}
		}

		/// <summary>
		/// Like getMediaRepository it builds a fresh proxy on each call, but it does not set
		/// PreAuthenticate.
		/// </summary>
		public WSVocabularyImplService getVocabularyService()
		{
			try
			{
				WSVocabularyImplService vocabularyService = new WSVocabularyImplService(getServicesURL("Vocabulary"));
				vocabularyService.Credentials = new NetworkCredential(this.userId_,this.userPwd_);
				return (vocabularyService);
			}
			catch (Exception e)
			{
				ErrorUtil.ReportSilentException(e);
				return(null);
			}
		}

		public TranscriberSetCache getTranscriberSet()
		{
			if (this.transcriberSetCache_ == null)
			{
				this.transcriberSetCache_ = new TranscriberSetCache(getServicesURL("TranscriberSet"), userId_, userPwd_);			
			}
			return(this.transcriberSetCache_);
		}
		public DocumentModelRepositoryServiceCache getDocumentModelRepository()
		{
			if (this.documentModelRepositoryServiceCache_ == null)
			{
				Logging.writeLogLine("TESTLOG: ServerAccess.DocumentModelRepositorySErviceCache - get new cache");
				this.documentModelRepositoryServiceCache_ = new DocumentModelRepositoryServiceCache(getServicesURL("DocumentModelRepository"), userId_, userPwd_);			
			}
			return(this.documentModelRepositoryServiceCache_);
		}
		public DocumentRepositoryServiceCache getDocumentRepository()
		{
			if (this.documentRepositoryServiceCache_ == null)
			{
				this.documentRepositoryServiceCache_ = new DocumentRepositoryServiceCache(getServicesURL("DocumentRepository"), userId_, userPwd_);			
			}
			return(this.documentRepositoryServiceCache_);
		}

		public UserManagerServiceCache getUserManagerImplService()
		{
			if (this.userManagerServiceCache_ == null)
			{
				this.userManagerServiceCache_ = new UserManagerServiceCache(getServicesURL("UserManager"), userId_, userPwd_);
			}

			return(this.userManagerServiceCache_);
		}

		public ServiceCatalogServiceCache getServiceCatalog()
		{
			if (this.serviceCatalogServiceCache_ == null)
			{
				this.serviceCatalogServiceCache_ = new ServiceCatalogServiceCache(getServicesURL("ServiceCatalog"), userId_, userPwd_);
			}

			return(this.serviceCatalogServiceCache_);
		}
		public CatalogServiceCache getCatalog()
		{
			if (this.catalogServiceCache_ == null)
			{
				this.catalogServiceCache_ = new CatalogServiceCache(getServicesURL("Catalog"), userId_, userPwd_);
			}

			return(this.catalogServiceCache_);
		}


	}
}
