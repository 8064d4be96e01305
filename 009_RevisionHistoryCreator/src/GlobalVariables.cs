using System.Configuration;

namespace Revision_History_Creator
{
    // The VB module of values the forms share. RevHstVersion and RevHistSetupMSI come from the
    // appSettings of RevisionHistoryCreator.exe.config.
    public static class GlobalVariables
    {
        public static string AppName = "Revision History Creator";
        // The start of the workbook name RevisionHistory.exe writes: <root><LOB> (<Release>).xls
        public static string FilenameRoot = "Bririzo Knowledge Base Document Revision History-";
        public static string FilenameLOB;
        public static string FilenameRevLevel;
        public static string RelMonth;
        public static string RelYear;
        public static string RevHstVersion = ConfigurationManager.AppSettings["RevHstVersion"];
        public static string RevHistSetupMSI = ConfigurationManager.AppSettings["RevHistSetupMSI"];
        public static string ExecFile;
        public static string LOB;
        public static string RevLevel;
        public static string PubDate;
        public static string PrevLoc;
        public static string NewLoc;
        public static string OutLoc;
    }
}
