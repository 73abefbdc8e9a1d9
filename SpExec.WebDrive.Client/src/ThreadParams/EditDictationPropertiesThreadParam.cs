/*
 * Carries the view model and its options into the thread that checks dictations out or in. There
 * is one constructor for each of the two steps, so each leaves the other step's option at its
 * default.
 */
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;

namespace SpExec.WebDrive.Client.ThreadParams
{
    /// <summary>What the check-out or check-in of cloud dictations whose properties are edited is given.</summary>
    public class EditDictationPropertiesThreadParam : WebDriveThreadParamBase
    {
        /// <summary>
        /// For the check-out step; CheckInType is left at its default, During.
        /// </summary>
        public EditDictationPropertiesThreadParam(EditDictationPropertiesVM viewModel, bool isSimplePlayer)
        {
            ViewModel = viewModel;
            IsSimplePlayer = isSimplePlayer;
        }

        /// <summary>
        /// For the check-in step; IsSimplePlayer is left false.
        /// </summary>
        public EditDictationPropertiesThreadParam(EditDictationPropertiesVM viewModel, EditDictationPropertiesCheckInType checkInType)
        {
            ViewModel = viewModel;
            CheckInType = checkInType;
        }

        public EditDictationPropertiesVM ViewModel { get; private set; }

        public bool IsSimplePlayer { get; private set; }

        public EditDictationPropertiesCheckInType CheckInType { get; private set; }

        /// <summary>The dictations the check-out opened.</summary>
        public string[] OpenedDictations { get; set; }
    }
}
