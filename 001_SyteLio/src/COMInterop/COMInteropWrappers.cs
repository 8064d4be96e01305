/*
 * Exposes the postal-address and coded-value helpers from SyteLio.tools to COM clients. Each class
 * is an instance wrapper whose methods and properties forward straight to static members of
 * PostalAddressTools or CodedValueTools, because COM reaches instance members of a creatable
 * class, not statics. No state is kept between calls, so members can be called in any order on any
 * instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using SyteLio.tools;

namespace SyteLio.COMInterop
{
    // The fixed Guid keeps the COM class identity the same across builds, so registered clients
    // keep binding to it. AutoDual publishes a class interface that suits both early-bound callers
    // and late-bound IDispatch callers. The inheritance demand requires any subclass to run with
    // full trust.
    [Guid("56C210F1-36F8-44db-8727-317556DAEB09")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
#pragma warning disable 618
    [PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")] 
#pragma warning restore 618
    [Serializable]
    public class PostalAddressToolsCOM
    {
        /// <summary>
        /// Returns whatever PostalAddressTools.construct builds, so any handling of null or empty
        /// parts happens there, not here.
        /// </summary>
        public PostalAddress construct(String line1, String line2, String city, String state, String zip)
        {
            return SyteLio.tools.PostalAddressTools.construct(line1, line2, city, state, zip);
        }
        public String getZip(PostalAddress address)
        {
            return SyteLio.tools.PostalAddressTools.getZip(address);
        }
        public String getState(PostalAddress address)
        {
            return SyteLio.tools.PostalAddressTools.getState(address);
        }
        public String getCity(PostalAddress address)
        {
            return SyteLio.tools.PostalAddressTools.getCity(address);
        }
        /// <summary>
        /// The meaning and valid range of n are decided by PostalAddressTools.getLine.
        /// </summary>
        public String getLine(PostalAddress address, int n)
        {
            return SyteLio.tools.PostalAddressTools.getLine(address, n);
        }

        /// <summary>
        /// These read-only properties re-export the PostalAddressTools string constants, because
        /// COM callers cannot reach static fields.
        /// </summary>
        public String DEL { get { return SyteLio.tools.PostalAddressTools.DEL; } }
        public String CNT { get { return SyteLio.tools.PostalAddressTools.CNT; } }
        public String STA { get { return SyteLio.tools.PostalAddressTools.STA; } }
        public String CPA { get { return SyteLio.tools.PostalAddressTools.CPA; } }
        public String CTY { get { return SyteLio.tools.PostalAddressTools.CTY; } }
        public String ZIP { get { return SyteLio.tools.PostalAddressTools.ZIP; } }
        public String SAL { get { return SyteLio.tools.PostalAddressTools.SAL; } }
        public String STL { get { return SyteLio.tools.PostalAddressTools.STL; } }
        public String BDL { get { return SyteLio.tools.PostalAddressTools.BDL; } }
        public String BNR { get { return SyteLio.tools.PostalAddressTools.BNR; } }
        public String BNN { get { return SyteLio.tools.PostalAddressTools.BNN; } }
        public String DIR { get { return SyteLio.tools.PostalAddressTools.DIR; } }
        public String STR { get { return SyteLio.tools.PostalAddressTools.STR; } }
        public String STRDIR { get { return SyteLio.tools.PostalAddressTools.STRDIR; } }
        public String STB { get { return SyteLio.tools.PostalAddressTools.STB; } }
        public String STTYP { get { return SyteLio.tools.PostalAddressTools.STTYP; } }
        public String ADL { get { return SyteLio.tools.PostalAddressTools.ADL; } }
        public String UNID { get { return SyteLio.tools.PostalAddressTools.UNID; } }
        public String UNIT { get { return SyteLio.tools.PostalAddressTools.UNIT; } }
        public String CAR { get { return SyteLio.tools.PostalAddressTools.CAR; } }
        public String CEN { get { return SyteLio.tools.PostalAddressTools.CEN; } }
    }

    [Guid("F48A57B2-D0A4-40a5-8319-AAC55292CA9B")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
#pragma warning disable 618
    [PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")] 
#pragma warning restore 618
    [Serializable]
    public class CodedValueToolsCOM
    {
        /// <summary>
        /// Has its own name because COM export does not keep .NET overloads under one name; this is
        /// the three-argument form that takes a display name.
        /// </summary>
        public CodedValue Construct2(String code, String displayName, String codeSystem)
        {
            return CodedValueTools.Construct(code, displayName, codeSystem);
        }
        public SimpleCode Construct(String code, String codeSystem)
        {
            return CodedValueTools.Construct(code, codeSystem);
        }
        /// <summary>
        /// Forwards to CodedValueTools.ToString instead of object.ToString, so that helper decides
        /// the text.
        /// </summary>
        public String ToString(CodedValue cv)
        {
            return CodedValueTools.ToString(cv);
        }
    }
}
