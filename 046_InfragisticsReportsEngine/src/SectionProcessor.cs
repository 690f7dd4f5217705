using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Reports;
using Instance = Infragistics.Reports.Instance;



namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Processes section controls to create an instance of section.
    /// </summary>
    internal class SectionProcessor :  IReportItemProcessor
    {
        /// <summary>
        /// Tolerance in pixels for boundary comparisons. It is added when growing the step
        /// boundaries and to a control's bottom limit, so an item ending exactly on the edge still
        /// fits, and a remaining height below it counts as no room.
        /// </summary>
        private const double Epsilon = 0.01;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionProcessor"/> class.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="host">The host.</param>
        public SectionProcessor(SectionBase section, IControlProcessorHost host)
        {
            DataContract.NotNull(section, "section");
            DataContract.NotNull(host, "host");

            _processorHost = host;

            // Tracks how far processed items push the ones below them. Restart replaces it so a
            // new run starts with no displacement.
            _displacementManager = new DisplacementManagerForProcessing();
            _sectionDefinition = section;
            _sectionDefinitionRectangle = GetRectangle(_sectionDefinition);
            // Only children that overlap the section's area are kept, sorted by top edge. The
            // index into this array is the key for suspended processors and the order in which
            // items are placed, so it must never be reordered after construction.
            _sectionControlsToProcess = ((IEnumerable)_sectionDefinition.Children).OfType<ReportItem>().Where(InVisibleArea).OrderBy(GetTop).ToArray();
            // Parallel to the array above: the rectangle at index i belongs to the control at
            // index i.
            _sectionControlsRectangles = _sectionControlsToProcess.Select(GetRectangle).ToArray();
        }

        #endregion

        #region Properties

        public IControlProcessorHost ProcessorHost
        {
            get { return _processorHost; }
        }

        public ReportItem ReportItemDefinition
        {
            get { return this._sectionDefinition;}
        }

        public ProcessingStatus ProcessingStatus
        {
            get { return this._processingStatus; }
            private set { _processingStatus = value; }
        }

        #endregion

        #region methods



        public void Cancel()
        {
            _processorHost.Cancel();
        }

        public void Restart()
        {
            // Restarting is only allowed before processing begins or after it finishes. Resetting
            // while suspended would drop the processors holding unfinished items.
            DataContract.Precondition(() => ProcessingStatus == ProcessingStatus.NotStarted || ProcessingStatus == ProcessingStatus.Finished, SR.CannotRestartUnfinishedProccessingcursor);

            _lastProcessedControlIndex = -1;
            _lastRestoredControlIndex = -1;
            _sectionControlsToRestore = null;

            _displacementManager = new DisplacementManagerForProcessing();
            _suspendedProcessors.Clear();

            this.ProcessingStatus = ProcessingStatus.NotStarted;
        }

        /// <summary>
        /// Process section controls' definitions to create Instance hierarchy.
        /// </summary>
        /// <returns>Section instance.</returns>
        public Instance.ReportItem ProcessItem(Rectangle boundaries)
        {
            try
            {
                this.InitializeCurrentProcessingStep(boundaries);

                while (!Canceled && MoveToNextControlToProcess())
                {
                    AddCurrentControlInstance();
                }
                FinalizeCurrentProcessingStep();

                return _currentInstanceSection;
            }
            catch (InternalEngineException)
            {
                //we do not have to raise this exception for a second time
                //it is wrapped by internal code logic already
                throw;
            }
            catch (Exception exc)
            {
                throw new InternalProcessorException(new ReportItemProcessorEngineError(ReportItemDefinition).Message, exc);
            }
        }

        #endregion

        #region StaticClassFactorMethods

        [ControlProcessorFactory(typeof(Section))]
        static internal IReportItemProcessor DetailSectionProcessorFactory(ReportItem item, IControlProcessorHost host)
        {
            return new SectionProcessor((Section) item, host);
        }

        /// <summary>
        /// The factory delegate defined within
        ///  <see cref="ControlProcessorFactoryAttribute"/> for 
        /// report header section defined in <see cref="ReportControl"/>.
        /// </summary>
        /// <param name="item">The item to be processed without elementary initialization.</param>
        /// <param name="host">the hosting processor.</param>
        /// <returns>header section processor.</returns>
        [ControlProcessorFactory(typeof(ReportHeaderSection))]
        static internal IReportItemProcessor ReportHeaderSectionProcessorFactory(ReportItem item, IControlProcessorHost host)
        {
            return new SectionProcessor((ReportHeaderSection)item, host);
        }

        /// <summary>
        /// The factory delegate defined within
        ///  <see cref="ControlProcessorFactoryAttribute"/> for 
        /// report footer section defined in <see cref="ReportControl"/>.
        /// </summary>
        /// <param name="item">The item to be processed without elementary initialization.</param>
        /// <param name="host">the hosting processor.</param>
        /// <returns>footer section processor.</returns>
        [ControlProcessorFactory(typeof(ReportFooterSection))]
        static internal IReportItemProcessor ReportFooterSectionProcessorFactory(ReportItem item, IControlProcessorHost host)
        {
            return new SectionProcessor((ReportFooterSection)item, host);
        }

        /// <summary>
        /// The factory delegate defined within
        ///  <see cref="ControlProcessorFactoryAttribute"/> for 
        /// page header section defined in <see cref="ReportControl"/>.
        /// </summary>
        /// <param name="item">The item to be processed without elementary initialization.</param>
        /// <param name="host">the hosting processor.</param>
        /// <returns>header section processor.</returns>
        [ControlProcessorFactory(typeof(PageHeaderSection))]
        static internal IReportItemProcessor PageHeaderSectionProcessorFactory(ReportItem item, IControlProcessorHost host)
        {
            return new SectionProcessor((PageHeaderSection)item, host);
        }

        /// <summary>
        /// The factory delegate defined within
        ///  <see cref="ControlProcessorFactoryAttribute"/> for 
        /// page footer section defined in <see cref="ReportControl"/>.
        /// </summary>
        /// <param name="item">The item to be processed without elementary initialization.</param>
        /// <param name="host">the hosting processor.</param>
        /// <returns>footer section processor.</returns>
        [ControlProcessorFactory(typeof(PageFooterSection))]
        static internal IReportItemProcessor PageFooterSectionProcessorFactory(ReportItem item, IControlProcessorHost host)
        {
            return new SectionProcessor((PageFooterSection)item, host);
        }
        #endregion

        #region Utilities

        private static double GetLeft(ReportItem controlDefinition)
        {
            return controlDefinition.DefinitionRect.Left;
        }

        private static double GetRight(ReportItem controlDefinition)
        {
            return controlDefinition.DefinitionRect.Right;
        }

        private static double GetTop(ReportItem controlDefinition)
        {
            return controlDefinition.DefinitionRect.Top;
        }

        private static double GetBottom(ReportItem controlDefinition)
        {
            return controlDefinition.DefinitionRect.Bottom;
        }

        private static Rectangle GetRectangle(Instance.ReportItem controlInstance)
        {
            return new Rectangle
                       {
                           Left = GetLeft(controlInstance),
                           Top = GetTop(controlInstance),
                           Right = GetRight(controlInstance),
                           Bottom = GetBottom(controlInstance)
                       };
        }

        private static double GetLeft(Instance.ReportItem controlInstance)
        {
            return controlInstance.PositionXInPx;
        }

        private static double GetRight(Instance.ReportItem controlInstance)
        {
            return controlInstance.PositionXInPx + controlInstance.WidthInPx;
        }

        private static double GetTop(Instance.ReportItem controlInstance)
        {
            return controlInstance.PositionYInPx;
        }

        private static double GetBottom(Instance.ReportItem controlInstance)
        {
            return controlInstance.PositionYInPx + controlInstance.HeightInPx;
        }


        /// <summary>
        /// Determines whether [the specified item] measuring is required.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>
        /// 	<c>true</c> if [is measuring required] [the specified item]; otherwise, <c>false</c>.
        /// </returns>
        private static bool MeasuringRequiered(ReportItem item)
        {
            var label = item as Label;
            var table = item as Table;

            return table != null || label != null && label.CanGrow;
        }


        #endregion Utilities
        #region Members

        readonly IControlProcessorHost _processorHost;

        /// <summary>
        /// containes accummulated height of all displaced controls.
        /// </summary>
        private DisplacementManagerForProcessing _displacementManager;

        /// <summary>
        /// controller of continuation
        /// </summary>
        private ProcessingStatus _processingStatus;
        /// <summary>
        /// Section boundaries
        /// </summary>
        private readonly Rectangle _sectionDefinitionRectangle;

        /// <summary>
        /// The definition of the section being processed.
        /// </summary>
        private readonly SectionBase _sectionDefinition;

        /// <summary>
        /// stores the boundaries of the current step processing
        /// </summary>
        private Rectangle _currentStepBoundaries;

        /// <summary>
        /// The section being processed.
        /// </summary>
        private Instance.Section _currentInstanceSection;


        #region sectionControlsCollectionsToProcess
        /// <summary>
        /// A queue containing the items to process
        /// </summary>
        private readonly ReportItem[] _sectionControlsToProcess;
        private readonly Rectangle[] _sectionControlsRectangles;
        /// <summary>
        /// A queue comtaning indicators of items that has been already process
        /// </summary>
        ///When non-empty the processor follows the restoration from the queue as opposed to calcultaing
        ///instances
        private int[] _sectionControlsToRestore;
        /// <summary>
        /// Dictionary containing common unique identifier of control definition and the parameters
        /// obtained by halting earlier processing act.
        /// </summary>
        ///there might be processors that has been suspended so the need for indicating which 
        ///processor has been suspended
        private readonly Dictionary<int, IReportItemProcessor> _suspendedProcessors = new Dictionary<int, IReportItemProcessor>();

        private int _lastProcessedControlIndex = -1;
        private int _lastRestoredControlIndex = -1;

        private int _currentControlIndex;
        private ReportItem _currentControlDefinition;
        private Rectangle _currentControlInstanceRectangle;
        private IReportItemProcessor _currentControlProcessor;
        private Instance.ReportItem _currentControlInstance;
        #endregion

        #endregion

        private void InitializeCurrentProcessingStep(Rectangle boundaries)
        {
            DataContract.NotNull(boundaries, "boundaries");

            //section can grow only in heigth
            //width is restricted by the margin
            _currentStepBoundaries = this._sectionDefinition.CanGrow ? boundaries : new Rectangle
                                                                                        {
                                                                                            Left = boundaries.Left,
                                                                                            Width = boundaries.Width,
                                                                                            Top = boundaries.Top,
                                                                                            Height = this._sectionDefinition.Height.InPixels
                                                                                        };


            // The suspended controls are taken as they stand when the step starts. They are
            // replayed before any new control, so carried-over items continue at the top of this
            // instance.
            _sectionControlsToRestore = this._suspendedProcessors.Keys.ToArray();
            _lastRestoredControlIndex = -1;

            _currentInstanceSection = new Instance.Section(this._sectionDefinition)
                                          {
                                              Background = _processorHost.GetAlphaBlendedColor(this._sectionDefinition.Background),
                                              PositionXInPx = _currentStepBoundaries.Left,
                                              PositionYInPx = _currentStepBoundaries.Top,
                                              WidthInPx = _currentStepBoundaries.Width,
                                              HeightInPx =
                                                  _sectionDefinitionRectangle.Height - _displacementManager.AccumulatedDefinitionProgress,
                                              HeaderAndFooter =
                                                  !(_sectionDefinition is PageSection) &&//page section can contain header or footer
                                                  !(_sectionDefinition is ReportHeaderSection) &&
                                                  !(_sectionDefinition is ReportFooterSection),
                                              Continuation = _processingStatus == ProcessingStatus.Suspended
                                          };

            this._processorHost.ResolveBindings(this._currentInstanceSection);

            // This must run after the instance is created and its bindings are resolved, because
            // the displacement manager measures against this instance.
            _displacementManager.NotifyNewInstanceToProcess(_currentInstanceSection);

        }

        private void FinalizeCurrentProcessingStep()
        {
            // The section is finished when processing is canceled, when it is hidden, or when
            // nothing is suspended and the last control has been processed. In every other case it
            // must be processed again on the next page.
            _processingStatus = Canceled || !_currentInstanceSection.Visible || (_suspendedProcessors.Count <= 0 && _lastProcessedControlIndex >= _sectionControlsToProcess.Length - 1)
                                    ? ProcessingStatus.Finished : ProcessingStatus.Suspended;

            _currentInstanceSection.SplittedItem = _processingStatus == ProcessingStatus.Suspended;


            _displacementManager.AdjustContainerHeight();
        }

        /// <summary>
        /// The test is against the section's own size, not the page. A child that only touches the
        /// left or top edge (right or bottom equal to 0) still counts as visible.
        /// </summary>
        private bool InVisibleArea(ReportItem item)
        {
            return item.DefinitionRect.Right >= 0 &&
                   item.DefinitionRect.Left < this._sectionDefinitionRectangle.Width &&
                   item.DefinitionRect.Bottom >= 0 &&
                   item.DefinitionRect.Top < this._sectionDefinitionRectangle.Height;
        }

        private bool MoveToNextControlToProcess()
        {
            // Page sections still lay out their content when hidden. Other hidden sections end the
            // step at once, and FinalizeCurrentProcessingStep then marks them finished.
            if (!_currentInstanceSection.Visible && !(_sectionDefinition is PageSection))
            {
                //hide section means not to process its content
                return false;
            }
            // Restoration mode applies while there are still suspended indices left to replay.
            // During it, only the restore cursor advances, and the processed cursor stays where it
            // was.
            bool restoration = _sectionControlsToRestore.Length > 0  && 0 <= _lastRestoredControlIndex + 1 && _lastRestoredControlIndex + 1 < _sectionControlsToRestore.Length;
            int nextLastRestoredControlIndex = restoration ? this._lastRestoredControlIndex + 1 : this._lastRestoredControlIndex;
            int nextLastProcessedControlIndex = restoration ? this._lastProcessedControlIndex : (this._lastProcessedControlIndex + 1);

            int nextCurrentControlIndex = restoration ? _sectionControlsToRestore[nextLastRestoredControlIndex] : nextLastProcessedControlIndex;

            if (_sectionControlsToProcess.Length <= 0 || nextCurrentControlIndex < 0 || nextCurrentControlIndex >= this._sectionControlsToProcess.Length)
            {
                return false;
            }

            var nextCurrentControlDefinition = _sectionControlsToProcess[nextCurrentControlIndex];
            var nextCurrentControlDefinitionRectangle = _sectionControlsRectangles[nextCurrentControlIndex];

            var nextCurrentControlBoundaries = GetControlBoundaries(nextCurrentControlIndex, restoration);
            // An empty section always attempts the next control, even with no height left. This
            // keeps an item taller than a whole page from being postponed forever.
            if (_currentInstanceSection.Items.Any() && nextCurrentControlBoundaries.Height < Epsilon)
            {
                //currently processed section already contains items and the calculated space is too small,
                //so the probability is that processing of yet not processed controls placed in some other
                //section will be successful.
                return false;
            }

            // A control that starts below the bottom edge of some unfinished control is not placed
            // yet. This keeps items from being rendered ahead of content that still flows above
            // them.
            if (_suspendedProcessors.Any() && nextCurrentControlDefinitionRectangle.Top > _suspendedProcessors.Keys.Min(i => this._sectionControlsRectangles[i].Bottom))
            {
                //currently processed section contains not finished control, which belongs upper this control
                //so the section continues processing this control and do not waste its resource on concurrent control
                return false;
            }

            // A restored control resumes with its stored processor. A new control gets a fresh
            // processor from the host.
            var nextCurrentControlProcessor = restoration ? _suspendedProcessors[nextCurrentControlIndex] :
                                                                                        this._processorHost.GetProcessorFor(nextCurrentControlDefinition);

            var nextCurrentControlInstance = nextCurrentControlProcessor.ProcessItem(nextCurrentControlBoundaries);

            // A null instance means the control did not fit. The cursors are not advanced, so the
            // same control is tried again in the next instance.
            if (nextCurrentControlInstance == null)
            {
                //impossible to add control to currently processed section
                return false;
            }


            // State is committed only after the control produced an instance, so a rejected
            // attempt leaves the cursors unchanged.
            _lastRestoredControlIndex = nextLastRestoredControlIndex;
            _lastProcessedControlIndex = nextLastProcessedControlIndex;

            _currentControlIndex = nextCurrentControlIndex;

            _currentControlProcessor = nextCurrentControlProcessor;
            _currentControlDefinition = nextCurrentControlDefinition;

            _currentControlInstance = nextCurrentControlInstance;
            _currentControlInstanceRectangle = GetRectangle(_currentControlInstance);


            return true;
        }

        private bool Canceled
        {
            get { return _processorHost.IsCanceled; }
        }

        /// <summary>
        /// Add new item instance into the section instance if possible.
        /// Displacement for further controls is computed within the method.
        /// </summary>
        private void AddCurrentControlInstance()
        {
            _currentControlInstance.ZIndex = this.GetOriginalControlZIndex(_currentControlDefinition);


            if (_currentControlInstance.Visible)
            {
                _currentInstanceSection.Items.Add(_currentControlInstance);
                _currentInstanceSection.MeasuringRequired |= MeasuringRequiered(_currentControlDefinition);
            }

            // The section grows to contain the item even when it is invisible, so hidden items
            // still reserve their vertical space.
            _currentInstanceSection.HeightInPx = Math.Max(
                _currentInstanceSection.HeightInPx,
                _currentControlInstance.InstanceRect.Bottom);

            // For example, with a step height of 500 and an item ending at 520, the height grows
            // by 20.01 to 520.01. Later controls then get room below the item.
            if (_sectionDefinition.CanGrow && _currentControlInstanceRectangle.Bottom > _currentStepBoundaries.Height)
            {
                _currentStepBoundaries.ResizeBy(0, (_currentControlInstanceRectangle.Bottom - _currentStepBoundaries.Height + Epsilon));
            }


            switch (_currentControlProcessor.ProcessingStatus)
            {
                case ProcessingStatus.Finished:
                    //means that the processing has been started earlier,
                    //its cursor has been stored in the collection of suspended processors
                    if (this._suspendedProcessors.ContainsKey(_currentControlIndex))
                    {
                        _suspendedProcessors.Remove(_currentControlIndex);
                    }
                    break;
                case ProcessingStatus.Suspended:
                    {
                        //means that the processor has not finished the processing
                        //because the boundaries has been exceeded.
                        if (this._sectionDefinition.CanGrow == false && _currentControlInstanceRectangle.Bottom > _currentStepBoundaries.Height)
                        {
                            //overflow is unacceptable -> the control should continue processing in another instance of the same section
                            //which is going to be created in #ProcessItem method.
                            this._currentControlInstance.SplittedItem = false;
                            //the control will continue the processing
                            this._suspendedProcessors[_currentControlIndex] = _currentControlProcessor;
                        }
                        else
                        {
                            //Register control processor so that next time it should start who it has stopped
                            this._suspendedProcessors[_currentControlIndex] = _currentControlProcessor;
                        }

                    }

                    break;

            }
            // A single child that needs post-processing marks the whole section for it.
            _currentInstanceSection.RequiresPostProcessing |= _currentControlInstance.RequiresPostProcessing;


            // Only visible items displace the controls below them.
            if (_currentControlInstance.Visible)
            {
                _displacementManager.NotifyControlMeasures(_currentControlInstance);
            }
        }


        private Rectangle GetControlBoundaries(int currentControlIndex, bool continuation)
        {
            // The control keeps its designed left edge and may extend to the right edge of the
            // step. Its top comes from the displacement so far, and its bottom is the step height
            // plus the tolerance.
            return new Rectangle
                       {
                           Left = this._sectionControlsRectangles[currentControlIndex].Left,
                           Right = this._currentStepBoundaries.Right,
                           Top = _displacementManager.ComputeControlTop(this._sectionControlsToProcess[currentControlIndex], continuation),
                           Bottom = _currentStepBoundaries.Height + Epsilon
                       };
        }

        private int GetOriginalControlZIndex(ReportItem controlDefinition)
        {
            // The z-order is the control's position among all children, including ones outside the
            // visible area, not its position in the sorted array. If the control is not found, the
            // result is 0.
            return ((IEnumerable)this._sectionDefinition.Children).OfType<ReportItem>().Select((control, index) => control == controlDefinition ? index : -1).Where(i => i >= 0).FirstOrDefault();
        }

        private double ContentWidth
        {
            get
            {


                var facade = (IControlModelManager) this._processorHost;
                // A missing margin counts as 0, and negative margins are clamped to 0.
                var leftMargin = facade.ReportModel.ReportDefinition.Margin == null ? 0 : Math.Max(0, facade.ReportModel.ReportDefinition.Margin.Left.InPixels);
                var rightMargin= facade.ReportModel.ReportDefinition.Margin == null ? 0 : Math.Max(0, facade.ReportModel.ReportDefinition.Margin.Right.InPixels);
                // When design-time settings are present, the design surface width is used instead
                // of the oriented page width.
                var pageWidth = (facade.ReportModel.ReportDefinition.DesignTimeSettings != null) ? facade.ReportModel.ReportDefinition.DesignTimeSettings.DesignSurfaceWidth.InPixels : facade.ReportModel.ReportDefinition.PageSettings.OrientedWidth.InPixels;
                return pageWidth - leftMargin - rightMargin;
            }
        }

        private Rectangle GetRectangle(ReportItem controlDefinition)
        {
            //Section definition has a width definition which is different from the width applied to the content of the page
            //i.e. width is not determined by the definition instance of the section
            if (controlDefinition is SectionBase)
            {

                var sectionDefinition = controlDefinition as SectionBase;

                return new Rectangle
                {
                    Left = GetLeft(sectionDefinition),
                    Top = GetTop(sectionDefinition),
                    Right = ContentWidth,
                    Bottom = GetBottom(sectionDefinition)
                };
            }

            return new Rectangle
                       {
                           Left = GetLeft(controlDefinition),
                           Top = GetTop(controlDefinition),
                           Right = GetRight(controlDefinition),
                           Bottom = GetBottom(controlDefinition)
                       };

        }




    }
}
