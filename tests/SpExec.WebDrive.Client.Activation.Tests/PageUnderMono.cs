/*
 * Rebuilds the page's initialization for a runtime without PresentationFramework; otherwise it
 * runs the page's own code. Initialize reaches private members of AccountAndFoldersConfigurationVM
 * by name through reflection. Call invokes a parameterless method, and Set writes a field or, when
 * no field has that name, a property. A renamed or removed base member therefore fails only when a
 * test runs, as a NullReferenceException from the null lookup.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.Configuration.ViewModels;
using SpExec.WebDrive.Client.Activation.ViewModels;

namespace SpExec.WebDrive.Client.Activation.Tests
{
    /// <summary>
    /// The page as Mono can load it: Initialize does the base steps in the same order, but the
    /// pending folder view is a WindowsBase ICollectionView over the same list instead of
    /// CollectionViewSource.GetDefaultView (PresentationFramework, which Mono lacks).
    /// Load, validation and Save are the page's own.
    /// </summary>
    internal sealed class PageUnderMono : AccountAndFoldersConfigurationVM
    {
        public PageUnderMono(DSAPPSETTINGS model, bool isTranscribe) : base(model, isTranscribe) { }

        protected override void Initialize()
        {
            Call("InitializeCommands");
            var pending = new ObservableCollection<FolderVM>();
            var view = new CurrentItemView(pending);
            Set("PendingFolderVMList", pending);
            Set("PendingFolderList", view);
            // Hooked before Load, so a move of the current item during Load reaches
            // SelectedPendingFolderChanged.
            view.CurrentChanged += (s, e) => Call("SelectedPendingFolderChanged");
            Set("_TranscribePendingFolderProxy", TranscribePendingFolderProxyVM.CreatePendingFolderForTranscribe());
            Set("FolderList", new ObservableCollection<IFolderVM>());
            // _Model is private to the base class, so it is read by reflection as well.
            DSAPPSETTINGS model = (DSAPPSETTINGS)typeof(AccountAndFoldersConfigurationVM).GetField("_Model", Any).GetValue(this);
            Set("_UseWebDriveOriginalValue", model.APPSETTINGS.GetSettingValue("WebDrive_UseWebDrive", false));
            Call("Load");
            // Validation runs after Load, which is why a page with no stored pending folder
            // reports an error straight after construction.
            Call("ValidateSelectedTranscribePendingFolder");
        }

        /// <summary>
        /// Instance members of any access; static members are not found with these flags.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private void Call(string method) => typeof(AccountAndFoldersConfigurationVM).GetMethod(method, Any).Invoke(this, null);

        /// <summary>
        /// Fields are tried first; PropertyInfo.SetValue also works through a non-public setter.
        /// </summary>
        private void Set(string name, object value)
        {
            FieldInfo field = typeof(AccountAndFoldersConfigurationVM).GetField(name, Any);
            if (field != null)
                field.SetValue(this, value);
            else
                typeof(AccountAndFoldersConfigurationVM).GetProperty(name, Any).SetValue(this, value);
        }

        /// <summary>A view with a current item over a list; no sorting, filtering or grouping.</summary>
        private sealed class CurrentItemView : ICollectionView
        {
            /// <summary>
            /// The same list object as PendingFolderVMList, so folders added to that collection
            /// appear in the view without any notification.
            /// </summary>
            private readonly IList _list;

            /// <summary>
            /// Position -1 means there is no current item until something moves it.
            /// </summary>
            public CurrentItemView(IList list) { _list = list; CurrentPosition = -1; }

            public event EventHandler CurrentChanged;
            /// <summary>
            /// Subscribing to these two events is accepted and ignored; they are never raised.
            /// </summary>
            public event CurrentChangingEventHandler CurrentChanging { add { } remove { } }
            public event NotifyCollectionChangedEventHandler CollectionChanged { add { } remove { } }

            public object CurrentItem => CurrentPosition >= 0 && CurrentPosition < _list.Count ? _list[CurrentPosition] : null;
            public int CurrentPosition { get; private set; }
            public bool IsEmpty => _list.Count == 0;
            public IEnumerable SourceCollection => _list;
            public bool IsCurrentAfterLast => CurrentPosition >= _list.Count;
            public bool IsCurrentBeforeFirst => CurrentPosition < 0;

            /// <summary>
            /// An item not in the list also gives position -1, the same as null.
            /// </summary>
            public bool MoveCurrentTo(object item) => MoveCurrentToPosition(item == null ? -1 : _list.IndexOf(item));
            public bool MoveCurrentToPosition(int position)
            {
                // Any position is stored unchecked, and CurrentChanged fires even when it did not
                // change. With two items, MoveCurrentToNext from 1 stores 2, after the last, and
                // returns false because CurrentItem is null.
                CurrentPosition = position;
                CurrentChanged?.Invoke(this, EventArgs.Empty);
                return CurrentItem != null;
            }
            public bool MoveCurrentToFirst() => MoveCurrentToPosition(0);
            public bool MoveCurrentToLast() => MoveCurrentToPosition(_list.Count - 1);
            public bool MoveCurrentToNext() => MoveCurrentToPosition(CurrentPosition + 1);
            public bool MoveCurrentToPrevious() => MoveCurrentToPosition(CurrentPosition - 1);
            public bool Contains(object item) => _list.Contains(item);
            public IEnumerator GetEnumerator() => _list.GetEnumerator();
            public void Refresh() { }
            /// <summary>
            /// A using block over this null result is legal C#, so deferring does nothing.
            /// </summary>
            public IDisposable DeferRefresh() => null;

            public CultureInfo Culture { get; set; }
            public bool CanFilter => false;
            /// <summary>
            /// Filter is kept but never applied to the items.
            /// </summary>
            public Predicate<object> Filter { get; set; }
            public bool CanSort => false;
            public SortDescriptionCollection SortDescriptions => null;
            public bool CanGroup => false;
            public ObservableCollection<GroupDescription> GroupDescriptions => null;
            public ReadOnlyObservableCollection<object> Groups => null;
        }
    }
}
