using Microsoft.CommandWpf.Commands;

using System;
using Zentevik.GALNENIA.SpeechExec;

using SpExec.Core.UI.Wpf.Windows;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

using SpExec.Controls.Wpf.Carousel.ViewModels;

namespace CarouselTest
{
    /// <summary>
    /// Interaction logic for CarouselWindow.xaml
    /// </summary>
    public partial class CarouselWindow : WndBaseWithHelp
    {
		/// <summary>
		/// The carousel list box lives inside the ContentControl's template, so it cannot be
		/// reached as a named field and is looked up in the constructor instead.
		/// </summary>
		CarouselListBox _carouselListBox;
		private Grid _griCustom;

        public CarouselWindow()
        {
            Trace.LogEnter("CarouselWindow", "CarouselWindow");
            InitializeComponent();
            #region Infragistics templates
            // Work around for Infragistics Carousel Control. 
            // No event windows available to handle updating filtered colors and fonts styles
            // using the WPF's databinding to UI control and the Converters defined in the Window.
            this.Loaded += new RoutedEventHandler(CarouselWindow_Loaded);
			DataContextChanged += new DependencyPropertyChangedEventHandler(CarouselWindow_DataContextChanged);

			// ApplyTemplate must run before FindName, or the template parts have not been built
			// yet and both lookups return null.
			mainCarouselControl.ApplyTemplate();
			var template = mainCarouselControl.Template;
			_carouselListBox = template.FindName("xamCarouselListBox1", mainCarouselControl) as CarouselListBox;
			_griCustom = template.FindName("griCustom", mainCarouselControl) as Grid;
			#endregion
		}

		private void CarouselWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Trace.LogEnter("CarouselWindow", "CarouselWindow_Loaded");
            SetSelectedItem(CarouselVM.I.SelectedDictation);
        }

		/// <summary>
		/// Every DataContext change adds four more dummy cards, because nothing here removes the
		/// earlier ones; two go in front of the real dictations and two after them.
		/// </summary>
		private void CarouselWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Trace.LogEnter("CarouselWindow", "CarouselWindow_DataContextChanged");

            //Insert Dummy Items so that Selected Item can move to Center by default.
            CarouselVM.I.Dictations.Insert(0, new DummyCarouselCardVM() { FilePath = "D1", FileName = "D1" });
            // Inserting at index 0 twice leaves D2 in front of D1, so the list starts D2, D1 and
            // then the first real dictation sits at index 2.
            CarouselVM.I.Dictations.Insert(0, new DummyCarouselCardVM() { FilePath = "D2", FileName = "D2" });
            CarouselVM.I.Dictations.Add(new DummyCarouselCardVM() { FilePath = "DL-1", FileName = "DL-1" });

            CarouselVM.I.Dictations.Add(new DummyCarouselCardVM() { FilePath = "DL", FileName = "DL" });

            // The view model's ItemsPerPage is copied from the list box here, so it only matches
            // the list box as it stood when the DataContext changed.
            CarouselVM.I.ItemsPerPage = ItemsPerPage;
        }

        /// <summary>
        /// function called to handle the close button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.LogEnter("CarouselWindow", "CloseButton_Click");
            DialogResult = false;
            Close();
        }

		private void btnHidePanel_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Trace.LogEnter("CarouselWindow", "btnHidePanel_Click");
			_griCustom.Visibility = Visibility.Hidden;
		}

		private void HeaderRectangle_MouseDown(object sender, MouseButtonEventArgs e)
		{
			Trace.LogEnter("CarouselWindow", "HeaderRectangle_MouseDown");
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				DragMove();
			}
		}

		#region New Methods

		/// <summary>
		/// Set the selected item for the Carousel Widget
		/// </summary>
		/// <param name="selected">Selected DictationVM </param>
		public void SetSelectedItem(DictationVM selected)
		{
			Trace.LogEnter("CarouselWindow", "SetSelectedItem");

			if(selected != null)
			{ 
				// A dummy card is never selected; the call returns and the current selection stays
				// as it is.
				if (selected is DummyCarouselCardVM)
				{ 
					return;
				}
            }

			// A null argument falls through and is treated like a dictation that was not found.
			DictationVM toSelect = null;
			int index = 0;

			// If selected is not in the list, index ends up equal to Dictations.Count, and only
			// the fallback below replaces it.
			foreach (DictationVM dict in CarouselVM.I.Dictations)
			{
				if (dict == selected)
				{
					toSelect = selected;
					break;
				}
				index++;
			}
			// If the selected is not found - default it to center item
			if (toSelect == null)
			{
				// For a 3-wide page, index 1 is the middle card of the first page; for 5 it is
				// index 2. Any other page size, or too few items, leaves nothing selected.
				if (ItemsPerPage == 3 && CarouselVM.I.Dictations.Count >= 3)
				{
					index = 1;
					toSelect = CarouselVM.I.Dictations[index];
				}
				else if (ItemsPerPage == 5 && CarouselVM.I.Dictations.Count >= 5)
				{
					index = 2;
					toSelect = CarouselVM.I.Dictations[index];
				}
			}

			if (toSelect != null)
			{
				_carouselListBox.SelectedItem = toSelect;
				_carouselListBox.SelectedIndex = index;

				// Scrolling only happens when the target is past the selection slot. Example:
				// SelectionPosition 2 and index 5 scrolls forward by 3.
				if (index >= _carouselListBox.SelectionPosition)
				{
					if (index > _carouselListBox.SelectionPosition)
					{
						_carouselListBox.ForceScrollIntoPosition(false, (index - _carouselListBox.SelectionPosition));
					}
				}
			}
		}
        /// <summary>
        /// Used to just hide the window without closing the full widget
        /// </summary>
        public void HideCarousel()
        {
            Trace.LogEnter("CarouselWindow", "HideCarousel");
            // Hiding uses opacity and the taskbar flag rather than Hide or Close, so the window
            // stays open and keeps its state.
            Opacity = 0;
            ShowInTaskbar = false;            
        }

        /// <summary>
        /// Used to just show the hidden widget
        /// </summary>
        public void ShowCarousel()
        {
            Trace.LogEnter("CarouselWindow", "ShowCarousel");
            Opacity = 1;
            ShowInTaskbar = true;
        }

        #region Properties

        /// <summary>
        /// Get the Items Per Page for the widget
        /// </summary>
        public int ItemsPerPage
        {
            get
            {
                return _carouselListBox.ViewSettings.ItemsPerPage;
            }
            set
            {
                _carouselListBox.ViewSettings.ItemsPerPage = value;
            }
        }

        /// <summary>
        /// Gets/sets the strip's (zero-based) position of selection. For example a value of 1 would imply there is one 
        /// item preceeding the first selected item. It must be less than the value of ItemsPerPage (default = 0) 
        /// </summary>
        public int SelectionPosition
        {
            get
            {
                return _carouselListBox.SelectionPosition;
            }
            set
            {
                _carouselListBox.SelectionPosition = value;
            }
        }
        /// <summary>
        /// Get/Set the SelectedIndex in the Carousel
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return _carouselListBox.SelectedIndex;
            }
            set
            {
                _carouselListBox.SelectedIndex = value; ;
            }
        }

        #endregion

        #endregion

        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // The base handler runs first so that its return value is passed back to Windows; the
            // window is then closed while the session is ending.
            if (msg == CommandNativeMethods.WM_QUERYENDSESSION)
            {
                IntPtr ret = base.WndProc(hwnd, msg, wParam, lParam, ref handled);

                Close();

                return ret;
            }

            return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
        }
    }
}
