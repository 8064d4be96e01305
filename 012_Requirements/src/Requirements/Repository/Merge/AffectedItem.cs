/*
 * Holder for three settable strings: itemName, orgName and srcDescrip.
 */
namespace Requirements.Repository.Merge
{
   public class AffectedItem
   {
      public string itemName { get; set; }
      public string orgName { get; set; }
      public string srcDescrip { get; set; }
   }
}
