/*
 * Holds the state for the whole carousel in a single instance, I, created by the static
 * constructor: the dictation list, the current selection, the title parts and the display labels.
 * The constructor registers Title as dependent on SelectedFolderName and TitlePrefix, so a change
 * to either part also notifies Title. The SelectedDictation setter keeps the cards' IsSelected
 * flags in step and never accepts a dummy card. SelectNextDictation moves the selection one step,
 * clamped away from both ends of the list by a margin taken from ItemsPerPage.
 */
using Zentevik.GALNENIA.SpeechExec;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

namespace SpExec.Controls.Wpf.Carousel.ViewModels
{
	public class CarouselVM : ObservableObject
	{
		private string _SelectedFolderName;

		private string _TitlePrefix;

		private ObservableCollection<DictationVM> _Dictations;

		private DictationVM _SelectedDictation;

		private bool _IsFiltered;

		private static readonly PropertyChangedEventArgs _SelectedFolderNameChangedArgs;

		private static readonly PropertyChangedEventArgs _TitlePrefixChangedArgs;

		private static readonly PropertyChangedEventArgs _DictationsChangedArgs;

		private static readonly PropertyChangedEventArgs _SelectedDictationChangedArgs;

		private static readonly PropertyChangedEventArgs _IsFilteredChangedArgs;

		[NotNotifyProperty]
		public static CarouselVM I { get; private set; }

		public string SelectedFolderName
		{
			get
			{
				return _SelectedFolderName;
			}
			set
			{
				if (_SelectedFolderName != value)
				{
					_SelectedFolderName = value;
					RaisePropertyChanged(_SelectedFolderNameChangedArgs);
				}
			}
		}

		public string TitlePrefix
		{
			get
			{
				return _TitlePrefix;
			}
			set
			{
				if (_TitlePrefix != value)
				{
					_TitlePrefix = value;
					RaisePropertyChanged(_TitlePrefixChangedArgs);
				}
			}
		}

		/// <summary>
		/// TitlePrefix is the format string and SelectedFolderName fills {0}. For example, "Folder:
		/// {0}" with "Inbox" gives "Folder: Inbox".
		/// </summary>
		public string Title => string.Format(TitlePrefix, SelectedFolderName);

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

		public DictationVM SelectedDictation
		{
			get
			{
				return _SelectedDictation;
			}
			set
			{
				if (_SelectedDictation != value)
				{
					// Passing null clears IsSelected on the card selected so far, then stores null
					// and notifies.
					if (value == null)
					{
						_SelectedDictation.IsSelected = false;
					}
					else if (value is DummyCarouselCardVM)
					{
						if (Dictations.Count + 1 == ItemsPerPage)
						{
							_SelectedDictation = null;
							RaisePropertyChanged(_SelectedDictationChangedArgs);
						}
						return;
					}
					_SelectedDictation = value;
					if (_SelectedDictation != null)
					{
						_SelectedDictation.IsSelected = true;
					}
					RaisePropertyChanged(_SelectedDictationChangedArgs);
				}
			}
		}

		/// <summary>
		/// Read by SelectNextDictation for its margin and by the dummy-card check in
		/// SelectedDictation. It raises no notification.
		/// </summary>
		[NotNotifyProperty]
		public int ItemsPerPage { get; set; }

		[NotNotifyProperty]
		public string FilteredLabel { get; set; }

		[NotNotifyProperty]
		public string CommentLabel { get; set; }

		[NotNotifyProperty]
		public string TranscriptionistLabel { get; set; }

		[NotNotifyProperty]
		public string HighPriorityLabel { get; set; }

		[NotNotifyProperty]
		public string EncryptedLabel { get; set; }

		[NotNotifyProperty]
		public string QueuedForSRLabel { get; set; }

		[NotNotifyProperty]
		public string HasMainDocumentLabel { get; set; }

		[NotNotifyProperty]
		public string StartTranscriptionLabel { get; set; }

		public bool IsFiltered
		{
			get
			{
				return _IsFiltered;
			}
			set
			{
				if (_IsFiltered != value)
				{
					_IsFiltered = value;
					RaisePropertyChanged(_IsFilteredChangedArgs);
				}
			}
		}

		static CarouselVM()
		{
			_SelectedFolderNameChangedArgs = ObservableObject.CreateArgs<CarouselVM>((CarouselVM o) => o.SelectedFolderName);
			_TitlePrefixChangedArgs = ObservableObject.CreateArgs<CarouselVM>((CarouselVM o) => o.TitlePrefix);
			_DictationsChangedArgs = ObservableObject.CreateArgs<CarouselVM>((CarouselVM o) => o.Dictations);
			_SelectedDictationChangedArgs = ObservableObject.CreateArgs<CarouselVM>((CarouselVM o) => o.SelectedDictation);
			_IsFilteredChangedArgs = ObservableObject.CreateArgs<CarouselVM>((CarouselVM o) => o.IsFiltered);
			// The instance is created last because its constructor assigns Dictations, which
			// raises PropertyChanged with _DictationsChangedArgs, and those arguments must already
			// be set.
			I = new CarouselVM();
		}

		private CarouselVM()
		{
			Trace.LogEnter("CarouselVM", "CarouselVM");
			Dictations = new ObservableCollection<DictationVM>();
			this.AddPropertyDependecy(this, (CarouselVM x) => x.SelectedFolderName, (CarouselVM x) => x.Title);
			this.AddPropertyDependecy(this, (CarouselVM x) => x.TitlePrefix, (CarouselVM x) => x.Title);
		}

		public void SelectNextDictation(bool rightDirection)
		{
			Trace.LogEnter("CarouselVM", "SelectNextDictation", "{0}", rightDirection);
			// When nothing is selected, IndexOf returns -1, so moving right gives 0 before
			// clamping.
			int index = Dictations.IndexOf(SelectedDictation);
			index += (rightDirection ? 1 : (-1));
			// For example, ItemsPerPage 5 gives margin 2. With 10 dictations the allowed indices
			// are 2 to 7, so moving right from 7 stays at 7.
			int margin = (ItemsPerPage - 1) / 2;
			if (index < margin)
			{
				index = margin;
			}
			// The upper bound is applied last and wins when the list is shorter than 2 * margin +
			// 1. With margin 2 and 3 items, index is raised to 2 and then lowered to 0. With an
			// empty list, index becomes -1 and the indexer throws ArgumentOutOfRangeException.
			if (index > Dictations.Count - margin - 1)
			{
				index = Dictations.Count - margin - 1;
			}
			SelectedDictation = Dictations[index];
		}
	}
}
