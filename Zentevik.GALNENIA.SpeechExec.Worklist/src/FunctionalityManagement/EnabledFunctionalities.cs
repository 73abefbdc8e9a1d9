/*
 * Keeps a chain of command levels. Each level maps IDs to Functionality objects, and a lookup
 * falls through to the lower level when the ID is not registered here, so a level shadows a lower
 * command with the same ID. Adding and removing touch only this level and raise FunctionalityAdded
 * or FunctionalityRemoved. Enabling changes whichever Functionality the lookup finds, even one
 * owned by a lower level.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>
    /// One level of registered commands. A level made by createNextLevelFunctionalitiesObject sees
    /// its own commands and, below them, those of the level it was made from.
    /// </summary>
    internal class EnabledFunctionalities
    {
        /// <summary>
        /// Null for the bottom level, where lookups stop.
        /// </summary>
        private readonly EnabledFunctionalities m_LowerLevel;
        /// <summary>
        /// Holds only this level's commands, at most one per ID.
        /// </summary>
        private readonly Dictionary<FunctionalityID, Functionality> m_Functionalities = new Dictionary<FunctionalityID, Functionality>();

        /// <summary>
        /// Raised only for changes at this level, never for changes in the lower level.
        /// </summary>
        internal event DelFunctionalityAdded FunctionalityAdded;
        internal event DelFunctionalityRemoved FunctionalityRemoved;

        internal EnabledFunctionalities() : this(null)
        {
        }

        private EnabledFunctionalities(EnabledFunctionalities lowerLevel)
        {
            m_LowerLevel = lowerLevel;
        }

        /// <summary>
        /// The new level holds a reference to this one, so later changes here still show through
        /// it.
        /// </summary>
        internal EnabledFunctionalities createNextLevelFunctionalitiesObject()
        {
            return new EnabledFunctionalities(this);
        }

        internal void addFunctionality(FunctionalityID funcID, bool bEnabled, DelVoidFunctionality handler)
        {
            // The overloads without bEnablingAllowed always allow enabling.
            add(new Functionality(funcID, bEnabled, true, handler));
        }

        internal void addFunctionality(FunctionalityID funcID, bool bEnabled, DelAudioFunctionality handler)
        {
            add(new Functionality(funcID, bEnabled, true, handler));
        }

        internal void addFunctionality(FunctionalityID funcID, bool bEnabled, bool bEnablingAllowed, DelVoidFunctionality handler)
        {
            add(new Functionality(funcID, bEnabled, bEnablingAllowed, handler));
        }

        private void add(Functionality func)
        {
            // The indexer replaces an entry with the same ID, and the event is raised again even
            // for a repeated ID.
            m_Functionalities[func.FuncID] = func;
            FunctionalityAdded?.Invoke(func.FuncID);
        }

        internal void removeFunctionality(FunctionalityID funcID)
        {
            // No event is raised when the ID is absent here. Removing it makes a lower level's
            // command with that ID visible again.
            if (m_Functionalities.Remove(funcID))
            {
                FunctionalityRemoved?.Invoke(funcID);
            }
        }

        internal Functionality getFunctionality(FunctionalityID funcID)
        {
            Functionality func;
            if (m_Functionalities.TryGetValue(funcID, out func))
            {
                return func;
            }
            // The lookup recurses down the chain and returns null when no level has the ID.
            return m_LowerLevel?.getFunctionality(funcID);
        }

        internal bool isFunctionalityEnabled(FunctionalityID funcID)
        {
            Functionality func = getFunctionality(funcID);
            return func != null && func.Enabled;
        }

        internal void setFunctionalityEnabledState(FunctionalityID funcID, bool bNewEnabledState)
        {
            Functionality func = getFunctionality(funcID);
            if (func != null)
            {
                // With EnablingAllowed false the command stays disabled. The object may belong to
                // a lower level, so every level sharing it sees the change.
                func.Enabled = bNewEnabledState && func.EnablingAllowed;
            }
        }

        /// <summary>The commands of this level and of those below, each ID once.</summary>
        internal IEnumerable<Functionality> AllFunctionalty
        {
            get
            {
                // Lower commands whose ID exists here are dropped. For example, lower {A, B} and
                // this {B, C} give this level's B and C, then lower A: three items.
                IEnumerable<Functionality> lower = m_LowerLevel == null ? Enumerable.Empty<Functionality>() : m_LowerLevel.AllFunctionalty.Where(f => !m_Functionalities.ContainsKey(f.FuncID));
                // ToList makes a snapshot, so later adds or removals are not seen in it.
                return m_Functionalities.Values.Concat(lower).ToList();
            }
        }
    }
}
