/*
 * Pages horizontally through the children of content, one child per page of equal width, by moving
 * contentParent's anchored x position.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents
{
	public class Paginator : MonoBehaviour
	{
		[SerializeField]
		private Button nextButton;

		[SerializeField]
		private Button previousButton;

		[SerializeField]
		private RectTransform content;

		[SerializeField]
		private RectTransform contentParent;
		
		[SerializeField]
		private int currentPage;
		
		private int pageCount;

		private void Start()
		{
			nextButton.onClick.AddListener(()=> ChangePage(1));
			previousButton.onClick.AddListener(() => ChangePage(-1));

			// Counted once at Start, so children added later are not paged to.
			pageCount = content.childCount;
		}

		private void ChangePage(int delta)
		{
			currentPage += delta;
			currentPage = Mathf.Clamp(currentPage, 0, pageCount-1);
			// For example, a width of 900 with 3 children gives pages 300 wide, and page 2 moves
			// the content to x = -600.
			float pageSize = content.rect.width / pageCount;
			
			var pos = contentParent.anchoredPosition;
			pos.x = -(currentPage * pageSize);
			contentParent.anchoredPosition = pos;
		}
	}
}
