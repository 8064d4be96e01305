using System.Collections.Generic;

namespace Requirements.Repository.Base
{
	/// <summary>A copy of a content item as it stands now, which later changes of the item do not reach.</summary>
	public class ContentItemCached : ContentItem
	{
		public ContentItemCached(ContentItem item)
		{
			Name = item.Name;
			Contents = item.Contents;
			Organization = item.Organization;
			isDeleted = item.isDeleted;
			getExtRefs = item.getExtRefs;
			childItems = new List<string>(item.childItems);
		}
	}
}
