/*
 * A grid control built on ExecUltraGrid that writes a trace entry on construction and on each
 * overridden grid event, then runs the base handler. Apart from the constructor, each override
 * calls its base handler inside a try block, and any exception it throws is written to the trace
 * through Trace.LogError with its full text and is not rethrown. The single exception is
 * OnInitializeRow in design mode, where the base handler runs with no try block.
 */
using System;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.OfflineRecognition.Controls
{
	public sealed class RecognitionGrid : Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGrid
	{
		public RecognitionGrid()
			: base()
		{
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("RecognitionGrid", "RecognitionGrid");
		}

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("RecognitionGrid", "OnPaint");
            try
            {
                // An exception thrown while the base control paints is caught here, so only this
                // paint pass is cut short and the error goes to the trace log.
                base.OnPaint(e);
            }
            catch (System.Exception exception)
            {
                Zentevik.GALNENIA.SpeechExec.Trace.LogError("RecognitionGrid.OnPaint: " + exception.ToString());
            }
        }

        protected override void OnBeforeRowActivate(RowEventArgs e)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("RecognitionGrid", "OnBeforeRowActivate");
            try
            {
                // Any exception from the base pre-activation logic is logged with the handler name
                // as prefix and swallowed, so the caller sees a normal return.
                base.OnBeforeRowActivate(e);
            }
            catch (System.Exception exception)
            {
                Zentevik.GALNENIA.SpeechExec.Trace.LogError("RecognitionGrid.OnBeforeRowActivate: " + exception.ToString());
            }
        }

        protected override void OnInitializeRow(InitializeRowEventArgs e)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("RecognitionGrid", "OnInitializeRow");
            // In design mode the base handler runs outside the try block, so an exception from it
            // reaches the caller instead of the trace log.
            if (DesignMode)
            {
                base.OnInitializeRow(e);
                return;
            }
            try
            {
                // At run time a failure while initializing a row is logged and swallowed, and the
                // grid goes on to the next row.
                base.OnInitializeRow(e);
            }
            catch (System.Exception exception)
            {
                Zentevik.GALNENIA.SpeechExec.Trace.LogError("RecognitionGrid.OnInitializeRow: " + exception.ToString());
            }
        }

        protected override void OnAfterRowActivate()
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("RecognitionGrid", "OnAfterRowActivate");
            try
            {
                base.OnAfterRowActivate();
            }
            catch (System.Exception exception)
            {
                Zentevik.GALNENIA.SpeechExec.Trace.LogError("RecognitionGrid.OnAfterRowActivate: " + exception.ToString());
            }
        }

        protected override void OnAfterRowRegionSize(RowScrollRegionEventArgs e)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("RecognitionGrid", "OnAfterRowRegionSize");
            try
            {
                // The row and column region size handlers follow the same pattern: they log entry,
                // call the base handler and log any exception with the handler name.
                base.OnAfterRowRegionSize(e);
            }
            catch (System.Exception exception)
            {
                Zentevik.GALNENIA.SpeechExec.Trace.LogError("RecognitionGrid.OnAfterRowRegionSize: " + exception.ToString());
            }
        }

        protected override void OnAfterColRegionSize(ColScrollRegionEventArgs e)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("RecognitionGrid", "OnAfterColRegionSize");
            try
            {
                base.OnAfterColRegionSize(e);
            }
            catch (System.Exception exception)
            {
                Zentevik.GALNENIA.SpeechExec.Trace.LogError("RecognitionGrid.OnAfterColRegionSize: " + exception.ToString());
            }
        }
    }
}
