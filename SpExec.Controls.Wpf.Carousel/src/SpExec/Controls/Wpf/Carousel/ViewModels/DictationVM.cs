/*
 * Represents one card in the carousel: notifying properties for its metadata, with Author,
 * Worktype, Comment and Transcriptionist stored as "-" when blank. A card that becomes selected
 * stores itself in the shared static SelectedItem, which the carousel uses to return to the last
 * real card. ProcessCommand runs Process, which raises ProcessDictation with FilePath while
 * IsProcessing is true. The command can run when the card is selected and not locked, or while it
 * is processing, and its state is re-checked whenever one of those three properties changes.
 * HasAttachedDocument is derived from MainDocumentPath and is notified through a property
 * dependency registered in the constructor.
 */
using Zentevik.GALNENIA.SpeechExec;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq.Expressions;
using System.Windows.Threading;

namespace SpExec.Controls.Wpf.Carousel.ViewModels
{
	public class DictationVM : ObservableObject
	{
		private string _author;

		private string _fileName;

		private bool _isHighPriority;

		private bool _isEncrypted;

		private bool _isQueuedForRecognition;

		private string _mainDocumentPath;

		private string _stateText;

		private bool _isSelected;

		private string _comment;

		private string _transcriptionist;

		private string _filePath;

		private bool _isProcessing;

		private bool _isLocked;

		private string _authorPortraitFolderPath;

		private string _lengthFormatted;

		private string _worktype;

		public RelayCommand ProcessCommand { get; private set; }

		public bool IsLocked
		{
			get
			{
				return _isLocked;
			}
			set
			{
				if (_isLocked != value)
				{
					_isLocked = value;
					RaisePropertyChanged(_IsLockedChangedArgs);
				}
			}
		}

		public bool IsProcessing
		{
			get
			{
				return _isProcessing;
			}
			set
			{
				if (_isProcessing != value)
				{
					_isProcessing = value;
					RaisePropertyChanged(_IsProcessingChangedArgs);
				}
			}
		}

		public string Author
		{
			get
			{
				return _author;
			}
			set
			{
				if (_author != value)
				{
					// The raw value is compared before it is normalized, so setting "" when "-" is
					// stored counts as a change: "-" is stored again and PropertyChanged is raised
					// anyway.
					_author = ReplaceToHyphenIfEmpty(value);
					RaisePropertyChanged(_AuthorChangedArgs);
				}
			}
		}

		public string Worktype
		{
			get
			{
				return _worktype;
			}
			set
			{
				if (_worktype != value)
				{
					_worktype = ReplaceToHyphenIfEmpty(value);
					RaisePropertyChanged(_WorktypeChangedArgs);
				}
			}
		}

		public string FileName
		{
			get
			{
				return _fileName;
			}
			set
			{
				if (_fileName != value)
				{
					_fileName = value;
					RaisePropertyChanged(_FileNameChangedArgs);
				}
			}
		}

		public string FilePath
		{
			get
			{
				return _filePath;
			}
			set
			{
				if (_filePath != value)
				{
					_filePath = value;
					RaisePropertyChanged(_FilePathChangedArgs);
				}
			}
		}

		public bool IsHighPriority
		{
			get
			{
				return _isHighPriority;
			}
			set
			{
				if (_isHighPriority != value)
				{
					_isHighPriority = value;
					RaisePropertyChanged(_IsHighPriorityChangedArgs);
				}
			}
		}

		public bool IsEncrypted
		{
			get
			{
				return _isEncrypted;
			}
			set
			{
				if (_isEncrypted != value)
				{
					_isEncrypted = value;
					RaisePropertyChanged(_IsEncryptedChangedArgs);
				}
			}
		}

		public bool IsQueuedForRecognition
		{
			get
			{
				return _isQueuedForRecognition;
			}
			set
			{
				if (_isQueuedForRecognition != value)
				{
					_isQueuedForRecognition = value;
					RaisePropertyChanged(_IsQueuedForRecognitionChangedArgs);
				}
			}
		}

		/// <summary>
		/// True whenever MainDocumentPath is neither null nor empty. It has no setter; its change
		/// notification comes from the dependency on MainDocumentPath.
		/// </summary>
		public bool HasAttachedDocument
		{
			get
			{
				return !string.IsNullOrEmpty(_mainDocumentPath);
			}
		}

		public string MainDocumentPath
		{
			get
			{
				return _mainDocumentPath;
			}
			set
			{
				if (_mainDocumentPath != value)
				{
					_mainDocumentPath = value;
					RaisePropertyChanged(_MainDocumentPathChangedArgs);
				}
			}
		}

		public string StateText
		{
			get
			{
				return _stateText;
			}
			set
			{
				if (_stateText != value)
				{
					_stateText = value;
					RaisePropertyChanged(_StateTextChangedArgs);
				}
			}
		}

		public virtual bool IsSelected
		{
			get
			{
				return _isSelected;
			}
			set
			{
				if (_isSelected != value)
				{
					_isSelected = value;
					// SelectedItem is updated only when a card becomes selected. Deselecting
					// leaves it pointing at that card, so it always holds the card selected most
					// recently.
					if (_isSelected)
					{
						SelectedItem = this;
					}
					RaisePropertyChanged(_IsSelectedChangedArgs);
				}
			}
		}

		public string Comment
		{
			get
			{
				return _comment;
			}
			set
			{
				if (_comment != value)
				{
					_comment = ReplaceToHyphenIfEmpty(value);
					RaisePropertyChanged(_CommentChangedArgs);
				}
			}
		}

		public string Transcriptionist
		{
			get
			{
				return _transcriptionist;
			}
			set
			{
				if (_transcriptionist != value)
				{
					_transcriptionist = ReplaceToHyphenIfEmpty(value);
					RaisePropertyChanged(_TranscriptionistChangedArgs);
				}
			}
		}

		public string LengthFormatted
		{
			get
			{
				return _lengthFormatted;
			}
			set
			{
				if (_lengthFormatted != value)
				{
					_lengthFormatted = value;
					RaisePropertyChanged(_LengthFormattedChangedArgs);
				}
			}
		}

		/// <summary>
		/// Combines the portrait folder with the author name plus ".png"; for example, folder
		/// "portraits" and author "A" give "portraits\A.png". A blank author has already been
		/// stored as "-", which gives "-.png". No change notification is raised for this property.
		/// </summary>
		public string ImagePath => Path.Combine(_authorPortraitFolderPath, _author + ".png");

		/// <summary>
		/// Static, so it is one value shared by every card, including dummy cards.
		/// </summary>
		[NotNotifyProperty]
		public static DictationVM SelectedItem { get; set; }

		private static readonly PropertyChangedEventArgs _AuthorChangedArgs = ObservableObject.CreateArgs<DictationVM>((DictationVM o) => o.Author);

		private static readonly PropertyChangedEventArgs _FileNameChangedArgs = ObservableObject.CreateArgs<DictationVM>((DictationVM o) => o.FileName);

		private static readonly PropertyChangedEventArgs _IsHighPriorityChangedArgs = ObservableObject.CreateArgs<DictationVM>((DictationVM o) => o.IsHighPriority);

		private static readonly PropertyChangedEventArgs _IsEncryptedChangedArgs = ObservableObject.CreateArgs<DictationVM>((DictationVM o) => o.IsEncrypted);

		private static readonly PropertyChangedEventArgs _IsQueuedForRecognitionChangedArgs = ObservableObject.CreateArgs<DictationVM>((DictationVM o) => o.IsQueuedForRecognition);

		private static readonly PropertyChangedEventArgs _HasAttachedDocumentChangedArgs = ObservableObject.CreateArgs<DictationVM>((DictationVM o) => o.HasAttachedDocument);

		private static readonly PropertyChangedEventArgs _MainDocumentPathChangedArgs = ObservableObject.CreateArgs<DictationVM>((DictationVM o) => o.MainDocumentPath);

		private static readonly PropertyChangedEventArgs _StateTextChangedArgs = ObservableObject.CreateArgs<DictationVM>((DictationVM o) => o.StateText);

		private static readonly PropertyChangedEventArgs _IsSelectedChangedArgs = ObservableObject.CreateArgs<DictationVM>((DictationVM o) => o.IsSelected);

		private static readonly PropertyChangedEventArgs _CommentChangedArgs = ObservableObject.CreateArgs<DictationVM>((DictationVM o) => o.Comment);

		private static readonly PropertyChangedEventArgs _TranscriptionistChangedArgs = ObservableObject.CreateArgs<DictationVM>((DictationVM o) => o.Transcriptionist);

		private static readonly PropertyChangedEventArgs _FilePathChangedArgs = ObservableObject.CreateArgs<DictationVM>((DictationVM o) => o.FilePath);

		private static readonly PropertyChangedEventArgs _IsProcessingChangedArgs = ObservableObject.CreateArgs<DictationVM>((DictationVM o) => o.IsProcessing);

		private static readonly PropertyChangedEventArgs _IsLockedChangedArgs = ObservableObject.CreateArgs<DictationVM>((DictationVM o) => o.IsLocked);

		private static readonly PropertyChangedEventArgs _LengthFormattedChangedArgs = ObservableObject.CreateArgs<DictationVM>((DictationVM o) => o.LengthFormatted);

		private static readonly PropertyChangedEventArgs _WorktypeChangedArgs = ObservableObject.CreateArgs<DictationVM>((DictationVM o) => o.Worktype);

		/// <summary>
		/// Handlers receive the card's FilePath. Process raises this event synchronously.
		/// </summary>
		public event Action<string> ProcessDictation;

		public DictationVM(Dispatcher dispatcher)
		{
			Trace.LogEnter("DictationVM", "DictationVM");
			this.AddPropertyDependecy(this, (DictationVM x) => x.MainDocumentPath, (DictationVM x) => x.HasAttachedDocument);
			// Each ListenOn re-evaluates the command's can-execute state through the given
			// dispatcher whenever the named property changes.
			ProcessCommand = new RelayCommand(delegate
			{
				Process();
			}, delegate
			{
				// Including IsProcessing keeps the command enabled for the whole time a run is in
				// progress, even if the card is deselected or locked meanwhile.
				return (IsSelected && !IsLocked) || IsProcessing;
			}).ListenOn(this, (DictationVM x) => x.IsSelected, dispatcher)
				.ListenOn(this, (DictationVM x) => x.IsLocked, dispatcher)
				.ListenOn(this, (DictationVM x) => x.IsProcessing, dispatcher);
		}

		private void Process()
		{
			Trace.LogEnter("DictationVM", "Process");
			// With no subscriber the method returns at once, and IsProcessing never changes.
			if (this.ProcessDictation == null)
			{
				return;
			}
			try
			{
				IsProcessing = true;
				this.ProcessDictation(FilePath);
			}
			finally
			{
				// The finally block resets IsProcessing even when a handler throws, so the flag is
				// true only for the length of the event call.
				IsProcessing = false;
			}
		}

		/// <summary>
		/// Only stores the path and raises nothing. ImagePath reads it each time it is accessed.
		/// </summary>
		public void SetAuthorPortraitFolderPath(string path)
		{
			Trace.LogEnter("DictationVM", "SetAuthorPortraitFolderPath", "{0}", path);
			_authorPortraitFolderPath = path;
		}

		/// <summary>
		/// Null, empty and whitespace-only input become "-". Any other value is returned as it is,
		/// untrimmed: "  " gives "-", and " a " gives " a ".
		/// </summary>
		private static string ReplaceToHyphenIfEmpty(string val)
		{
			Trace.LogEnter("DictationVM", "ReplaceToHyphenIfEmpty", "{0}", val);
			if (val == null)
			{
				return "-";
			}
			if (!string.IsNullOrEmpty(val.Trim()))
			{
				return val;
			}
			return "-";
		}
	}
}
