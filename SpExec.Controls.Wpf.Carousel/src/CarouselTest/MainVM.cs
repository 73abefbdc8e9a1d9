/*
 * Holds two properties, IsFilteringEnabled and Dictations, each raising PropertyChanged only when
 * the new value differs from the stored one. The event arguments are built once per class and
 * reused. Dictations is compared by reference, so adding or removing items in the collection
 * raises nothing here; only assigning a different collection does.
 */
using SpExec.Controls.Wpf.Carousel.ViewModels;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;

namespace CarouselTest
{
	public class MainVM : ObservableObject
	{
		private bool _IsFilteringEnabled;

		private ObservableCollection<DictationVM> _Dictations;

		private static readonly PropertyChangedEventArgs _IsFilteringEnabledChangedArgs = ObservableObject.CreateArgs<MainVM>((MainVM o) => o.IsFilteringEnabled);

		private static readonly PropertyChangedEventArgs _DictationsChangedArgs = ObservableObject.CreateArgs<MainVM>((MainVM o) => o.Dictations);

		public bool IsFilteringEnabled
		{
			get
			{
				return _IsFilteringEnabled;
			}
			set
			{
				if (_IsFilteringEnabled != value)
				{
					_IsFilteringEnabled = value;
					RaisePropertyChanged(_IsFilteringEnabledChangedArgs);
				}
			}
		}

		public ObservableCollection<DictationVM> Dictations
		{
			get
			{
				return _Dictations;
			}
			set
			{
				if (_Dictations != value)
				{
					_Dictations = value;
					RaisePropertyChanged(_DictationsChangedArgs);
				}
			}
		}

		public MainVM()
		{
		}
	}
}
