/*
 * Acts as a placeholder card that always reports itself as not selected. Setting IsSelected to
 * true selects the last real card, DictationVM.SelectedItem, instead. Setting it to false does
 * nothing and raises no notification.
 */
using System.ComponentModel;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace SpExec.Controls.Wpf.Carousel.ViewModels
{
	public class DummyCarouselCardVM : DictationVM
	{
		private static readonly PropertyChangedEventArgs _IsSelectedChangedArgs = ObservableObject.CreateArgs<DictationVM>((DictationVM o) => o.IsSelected);

		public override bool IsSelected
		{
			get
			{
				return false;
			}
			set
			{
				if (value && DictationVM.SelectedItem != null)
				{
					DictationVM.SelectedItem.IsSelected = true;
				}
			}
		}

		public DummyCarouselCardVM()
			: base(null)
		{
			Trace.LogEnter("DummyCarouselCardVM", "DummyCarouselCardVM");
		}
	}
}
