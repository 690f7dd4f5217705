/*
 * Builds report output into fragments by stacking sections top to bottom, and publishes each
 * fragment through FragmentAddedHanlder once it fills up or takes a split section. It also reads
 * stored fragments back by position. Fragments, page header and footer live in ReportStorage under
 * the FRAGMENTS module, serialized against the report document. Building runs AddToCurrentFragment
 * calls followed by Finish, and reading runs Reset followed by MoveNext calls. Both paths share
 * the currentFragment field, and each new fragment gets its 1-based position by incrementing
 * TotalFragments.
 */
using System.ComponentModel.Composition;

using System;
using System.Collections.Generic;
using System.Linq;



namespace Infragistics.Reports.Engine
{
    /// <summary>
    ///  Manages all client related requests for Fragments.
    /// </summary>
    [EngineService(typeof(IFragmentsManager))]
    internal class FragmentsManager : ServiceModelFacade<IFragmentsManager>, IFragmentsManager
    {
        private const string ModuleName = "FRAGMENTS";
        private const string FragmentsCountEntry = "COUNT";
        private const string FragmentsEntry = "FRAGMENT";
        private const string PageHeaderEntry = "PAGEHEADER";
        private const string PageFooterEntry = "PAGEFOOTER";

        private readonly ISerializer<Instance.Fragment> fragmentSerializer;
        private readonly ISerializer<Instance.Section> sectionSerializer;

        [ImportingConstructor]
        public FragmentsManager(IServiceModelManager serviceModel)
            : base(serviceModel)
        {

            fragmentSerializer = new FragmentSerializer(DragonSerializer, ReportModel.ReportDocument);
            sectionSerializer = new SectionSerializer(DragonSerializer, ReportModel.ReportDocument);
            // The 2000 limit is compared with the fragment's HeightInPx in AddToCurrentFragment,
            // and subclasses can change it through the protected setter.
            this.MaximumFragmentHeight = 2000;
            this.MaximumFragmentWidth = ReportModel.ContentWidth;

        }

        public void Dispose()
        {
        }

        private Instance.Fragment currentFragment;
        private int currentPosition;
        private int fragmentCount;

        /// <summary>
        /// Gets or sets the number of the Fragments.
        /// </summary>
        /// <value>The number of the Fragments.</value>
        public int TotalFragments
        {
            get
            {
                // Under server processing every get reads the stored count, so the field is the
                // source only when server processing is off.
                if (!Configuration.IsServerProcessing)
                {
                    return fragmentCount;
                }

                return ReportStorage.Restore<int>(ModuleName, FragmentsCountEntry);
            }
            set
            {
                // The field is written in both modes, even though it is read back only when server
                // processing is off.
                fragmentCount = value;
                if (Configuration.IsServerProcessing)
                {
                    ReportStorage.Save(ModuleName, FragmentsCountEntry, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the page header.
        /// </summary>
        /// <value>The page header.</value>
        public Instance.Section PageHeader
        {
            get
            {
                return ReportStorage.Restore<Instance.Section>(ModuleName, PageHeaderEntry, sectionSerializer);
            }
            set
            {
                this.ReportStorage.Save(ModuleName, PageHeaderEntry, value, sectionSerializer);
            }
        }

        /// <summary>
        /// Gets or sets the page footer.
        /// </summary>
        /// <value>The page footer.</value>
        public Instance.Section PageFooter
        {
            get
            {
                return ReportStorage.Restore<Instance.Section>(ModuleName, PageFooterEntry, sectionSerializer);
            }
            set
            {
                this.ReportStorage.Save(ModuleName, PageFooterEntry, value, sectionSerializer);
            }
        }

        /// <summary>
        /// Gets the Fragment by the num.
        /// </summary>
        /// <param name="position">The position.</param>
        public Instance.Fragment GetFragment(int position)
        {
            // Positions start at 1, matching the numbers handed out by CurrentFragment and
            // AddCurrentFragment.
            return ReportStorage.Restore<Instance.Fragment>(ModuleName, FragmentsEntry, position, fragmentSerializer);
        }

        /// <summary>
        /// Gets all Fragments.
        /// </summary>
        public IEnumerable<Instance.Fragment> AllFragments
        {
            get
            {
                // Math.Max keeps the range from being empty, so with a count of 0, position 1 is
                // still requested.
                return Enumerable.Range(1, Math.Max(1, TotalFragments)).Select(this.GetFragment);
            }
        }

        /// <summary>
        /// Saves the Fragment.
        /// </summary>
        /// <param name="fragment">The Fragment.</param>
        public void SaveFragment(Instance.Fragment fragment)
        {
            DataContract.NotNull(fragment, "fragment");
            // Entries are keyed by the fragment's Position, so GetFragment finds a fragment only
            // by the position it carried when saved.
            ReportStorage.Save(ModuleName, FragmentsEntry, fragment.Position, fragment, fragmentSerializer);
        }

        private EventHandler<FragmentAvailableEventArgs> fragmentAdded;

        /// <summary>
        /// Fires when a Fragment is added.
        /// </summary>
        public event EventHandler<FragmentAvailableEventArgs> FragmentAddedHanlder
        {
            // Subscribers are combined without a lock. The new delegate is published only if the
            // field still holds the value that was read, and the loop retries when another thread
            // changed it in between.
            add
            {
                EventHandler<FragmentAvailableEventArgs> original;
                do
                {
                    original = fragmentAdded;
                    EventHandler<FragmentAvailableEventArgs> newValue = (EventHandler<FragmentAvailableEventArgs>)Delegate.Combine(original, value);
                    if (System.Threading.Interlocked.CompareExchange(ref fragmentAdded, newValue, original) == original)
                    {
                        break;
                    }
                } while (true);
            }
            // Removal uses the same compare-and-swap retry as add.
            remove
            {
                EventHandler<FragmentAvailableEventArgs> original;
                do
                {
                    original = fragmentAdded;
                    EventHandler<FragmentAvailableEventArgs> newValue = (EventHandler<FragmentAvailableEventArgs>)Delegate.Remove(original, value);
                    if (System.Threading.Interlocked.CompareExchange(ref fragmentAdded, newValue, original) == original)
                    {
                        break;
                    }
                } while (true);
            }
        }

        /// <summary>
        /// Adds a content section.
        /// </summary>
        /// <param name="section">The section.</param>
        public void AddToCurrentFragment(Instance.Section section)
        {
            // Null sections and canceled runs are ignored, and the current fragment stays
            // unchanged.
            if (section == null || CancelationStatus.IsCanceled)
            {
                return;
            }

            // Each section is placed directly below the earlier ones. For example, with a fragment
            // 1900 px tall and a 150 px section, the section gets Y 1900 and the fragment grows to
            // 2050.
            section.PositionYInPx = CurrentFragment.HeightInPx;
            CurrentFragment.Items.Add(section);
            // The fragment is as wide as its widest section.
            CurrentFragment.WidthInPx = Math.Max(CurrentFragment.WidthInPx, section.WidthInPx);
            CurrentFragment.HeightInPx += section.HeightInPx;
            CurrentFragmentHeight = CurrentFragment.HeightInPx;

            //If the Fragment height reached the maximum or the section was split.
            if (CurrentFragmentHeight >= MaximumFragmentHeight || section.SplittedItem)
            {
                // In the example above, 2050 reaches the 2000 limit, so this fragment is published
                // and a new one is started.
                AddCurrentFragment(false);
            }
        }

        /// <summary>
        /// Sends the last Fragment.
        /// </summary>
        public void Finish()
        {
            // Publishes the fragment being built with the last flag set, and no new fragment is
            // started afterwards.
            AddCurrentFragment(true);
        }

        /// <summary>
        /// Resets the enumeration for Fragment and header.
        /// </summary>
        public void Reset()
        {
            // With the position back at 0, the next MoveNext loads position 1.
            currentPosition = 0;
            CurrentFragment = null;
        }

        /// <summary>
        /// Moves the next Fragment.
        /// </summary>
        /// <returns>True if could move next false otherwise.</returns>
        public bool MoveNext()
        {
            // Behind the first or ahead the last Fragment
            if (currentPosition < 0 || currentPosition >= TotalFragments)
            {
                // Because the field is null now, a later read of CurrentFragment would create a
                // fresh fragment and increment TotalFragments.
                CurrentFragment = null;
                return false;
            }

            // The position is incremented before loading. With 3 fragments, three calls load
            // positions 1, 2 and 3, and the fourth call returns false.
            CurrentFragment = GetFragment(++currentPosition);

            return true;
        }


        protected double MaximumFragmentWidth { get; set; }

        protected double MaximumFragmentHeight { get; set; }

        protected double CurrentFragmentHeight { get; set; }

        protected Instance.Fragment CurrentFragment
        {
            get
            {
                // Lazy creation takes the next position by incrementing TotalFragments, and under
                // server processing that also saves the new count to storage.
                return currentFragment ??
                       (currentFragment = new Instance.Fragment { Position = ++TotalFragments });
            }
            set
            {
                currentFragment = value;
            }
        }

        protected virtual void AddCurrentFragment(bool lastFragment)
        {
            // The fragment is passed both as sender and in the event arguments, together with its
            // position and the last flag.
            if (fragmentAdded != null)
            {
                fragmentAdded(CurrentFragment, new FragmentAvailableEventArgs(CurrentFragment, CurrentFragment.Position, lastFragment, null));
            }
            // Preparing a new Fragment.
            if (!lastFragment)
            {
                // The new fragment takes the next position, and the height used for the limit test
                // starts again at 0.
                CurrentFragment = new Instance.Fragment { Position = ++TotalFragments };

                CurrentFragmentHeight = 0;
            }
        }
    }
}
