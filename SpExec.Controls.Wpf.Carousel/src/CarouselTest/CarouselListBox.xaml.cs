/*
 * Extends the carousel list box so that its selection is driven by the shared CarouselVM.I
 * singleton. The mouse wheel moves the selection through the view model. Any attempt to select a
 * placeholder card is undone. After a real selection change, the list scrolls so the selected item
 * sits at SelectionPosition. SelectionPosition is a dependency property that defaults to -1, which
 * means no repositioning, and changing it scrolls again at once. When the control loads, it finds
 * its carousel panel in the visual tree and gives it keyboard focus.
 */
using Infragistics.Windows.Controls;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.Controls.Wpf.Carousel.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CarouselTest
{
	public partial class CarouselListBox : XamCarouselListBox
	{
		public static readonly DependencyProperty SelectionPositionProperty = DependencyProperty.Register("SelectionPosition", typeof(int), typeof(CarouselListBox), new PropertyMetadata(-1, OnSelectionPositionPropertyChanged));

		public CarouselListBox()
		{
			Trace.LogEnter("CarouselListBox", "CarouselListBox");
			InitializeComponent();
			// The initial placement is turned off here so that ScrollIntoPosition decides where
			// items sit.
			base.ViewSettings.ShouldScrollItemsIntoInitialPosition = false;
			base.Loaded += CarouselListBox_Loaded;
		}

		private void CarouselListBox_Loaded(object sender, RoutedEventArgs e)
		{
			Trace.LogEnter("CarouselListBox", "CarouselListBox_Loaded");
			XamCarouselPanel carouselPanel = GetCarouselPanel(this);
			if (carouselPanel != null)
			{
				// A null FocusVisualStyle hides the focus rectangle on the panel, even though the
				// panel is focused so it can take keyboard input.
				carouselPanel.FocusVisualStyle = null;
				carouselPanel.Focus();
			}
		}

		protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
		{
			Trace.LogEnter("CarouselListBox", "OnPreviewMouseWheel");
			// Marking the event handled keeps the base list box from scrolling by itself. A
			// negative Delta, meaning the wheel turned toward the user, maps to rightDirection =
			// true, the next card.
			e.Handled = true;
			CarouselVM.I.SelectNextDictation(e.Delta < 0);
		}

		protected override void OnSelectionChanged(SelectionChangedEventArgs args)
		{
			Trace.LogEnter("CarouselListBox", "OnSelectionChanged");
			// SelectedIndex is used as an index into CarouselVM.I.Dictations, so the items shown
			// must be that same collection in the same order.
			if (base.SelectedIndex >= 0 && CarouselVM.I.Dictations[base.SelectedIndex] is DummyCarouselCardVM)
			{
				// A dummy card may not stay selected, so the selection goes back to the last real
				// card, DictationVM.SelectedItem. It becomes null if that card is no longer in the
				// list. The base handler is skipped, so nothing scrolls on this pass.
				IEnumerable<DictationVM> source = from dictation in CarouselVM.I.Dictations
					where dictation == DictationVM.SelectedItem
					select dictation;
				// Setting SelectedItem raises OnSelectionChanged again, this time with a real
				// item, and that pass does the scrolling.
				base.SelectedItem = source.FirstOrDefault();
			}
			else
			{
				base.OnSelectionChanged(args);
				ScrollIntoPosition();
			}
		}

		private void ScrollIntoPosition()
		{
			Trace.LogEnter("CarouselListBox", "ScrollIntoPosition");
			if (SelectionPosition >= 0 && base.ScrollInfo != null)
			{
				// The offset is counted in items. For example, SelectedIndex 7 with
				// SelectionPosition 2 gives offset 5, which puts the selected card in the third
				// slot.
				base.ScrollInfo.SetVerticalOffset(base.SelectedIndex - SelectionPosition);
			}
		}

		public void ForceScrollIntoPosition(bool left, int amount)
		{
			Trace.LogEnter("CarouselListBox", "ForceScrollIntoPosition", "{0}, {1}", left, amount);
			GetCarouselPanel(this);
			// Unlike ScrollIntoPosition, this sets amount as an absolute offset without looking at
			// the selection or SelectionPosition.
			base.ScrollInfo.SetVerticalOffset(amount);
		}

		public int SelectionPosition
		{
			get
			{
				return (int)GetValue(SelectionPositionProperty);
			}
			set
			{
				SetValue(SelectionPositionProperty, value);
			}
		}

		private static void OnSelectionPositionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			Trace.LogEnter("CarouselListBox", "OnSelectionPositionPropertyChanged");
			((CarouselListBox)d).ScrollIntoPosition();
		}

		/// <summary>
		/// Searches the visual tree depth-first and returns the first carousel panel found, or null
		/// if there is none.
		/// </summary>
		private XamCarouselPanel GetCarouselPanel(Visual visual)
		{
			Trace.LogEnter("CarouselListBox", "GetCarouselPanel");
			XamCarouselPanel xamCarouselPanel = null;
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); i++)
			{
				Visual child = VisualTreeHelper.GetChild(visual, i) as Visual;
				if (child != null)
				{
					// A panel counts only when its direct parent is an ItemsPresenter, which picks
					// the panel that hosts the items over any other carousel panel in the
					// template.
					if (child is XamCarouselPanel && visual is ItemsPresenter)
					{
						xamCarouselPanel = (XamCarouselPanel)child;
					}
					else
					{
						xamCarouselPanel = GetCarouselPanel(child);
					}
					if (xamCarouselPanel != null)
					{
						break;
					}
				}
			}
			return xamCarouselPanel;
		}
	}
}
