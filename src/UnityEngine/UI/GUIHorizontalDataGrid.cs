/*
 * A horizontal form of GUIDataGridII that measures items by preferred width plus spacing and reads
 * x components. It adds or removes items at either end when the viewport's horizontal bounds pass
 * the content's.
 */
namespace UnityEngine.UI
{
	public class GUIHorizontalDataGrid : GUIDataGridII
	{
	    protected override float GetSize(RectTransform item)
		{
			return LayoutUtility.GetPreferredWidth(item) + contentSpacing;
		}
		
		protected override float GetDimension(Vector2 vector)
		{
			return vector.x;
		}
		
		protected override Vector2 GetVector(float value)
		{
			return new Vector2(-value, 0);
		}
		
		protected override void Awake()
		{
			base.Awake();
			// Assigned after base.Awake, so this value stands once base initialization has run.
			m_DirectionType = DirectionType.Horizontal;
		}
		
		protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
		{
			bool changed = false;
			// The view reaches past the content's right edge, so an item is appended.
			if(viewBounds.max.x > contentBounds.max.x)
			{
				float size = NewItemAtEnd();
				if(size > 0)
				{
					// For example, a 50-wide item with threshold 40 raises threshold to 55.
					if (threshold < size) threshold = size * 1.1f;       // Don't bounce as often
					changed = true;
				}
			}
			else if(viewBounds.max.x < contentBounds.max.x - threshold)
			{
				// The content overhangs the view's right edge by more than threshold, so the last
				// item is removed.
				float size = DeleteItemAtEnd();

				if(size > 0)
				{
					changed = true;
				}
			}
			if (viewBounds.min.x < contentBounds.min.x)
			{
				float size = NewItemAtStart();
				if(size > 0)
				{
					if (threshold < size) threshold = size * 1.1f;       // Don't bounce as often
					changed = true;
				}
			}
			else if (viewBounds.min.x > contentBounds.min.x + threshold)
			{
				float size = DeleteItemAtStart();
				if(size > 0)
				{
					changed = true;
				}
			}

			// True only when some add or delete reported a positive size.
			return changed;
		}
	}
}
