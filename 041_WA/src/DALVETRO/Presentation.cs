using Microsoft.Office.Interop.PowerPoint;

namespace DALVETRO
{
	/// <summary>
	/// A deck of the PowerPoint viewer: WA's Presentation that also tells the viewer when
	/// PowerPoint moves to another slide.
	/// </summary>
	public class Presentation : WA.Presentation
	{
		public delegate void SlideShowWindowDelegate(SlideShowWindow ssWin);

		public Presentation(SlideShowWindowDelegate updateUI, SlideShowWindowDelegate nextSlide)
		{
			if (ppApplication != null && nextSlide != null)
				ppApplication.SlideShowNextSlide += ssWin => nextSlide(ssWin);
		}
	}
}
