/*
 * Defines the method editing screen. It holds the scan event and sample inlet heater fields, the
 * sample conditioner fields, and four module subviews, A through D. It also shows error and method
 * resolution text and handles validation, edit locking and help. The displayed module count and
 * the visibility flags let callers hide parts of the screen.
 */
using System.Collections.ObjectModel;
using Persistent.Drivers.Views;

namespace Nortadex.Drivers.FusionGC.Views.Method
{
    public interface IMethodView
    {
        void SetErrorText(string text);

        bool MethodResolutionTextVisible { get; set; }

        /// <summary>
        /// Resolution text arrives as a collection of separate strings.
        /// </summary>
        void SetMethodResolutionText(Collection<string> text);

        void ShowHelp();
        bool IsValid();
        void SetEditionAllowed(bool editionAllowed);

        ITextView SamplingTimeView { get; }
        IBooleanView ScanEventsContinuousView { get; }

        ITextView SampleInletHeaterTemperatureView { get; }
        IBooleanView SampleInletHeaterEnableView { get; }

        IModuleMethodView ModuleAMethodView { get; }
        IModuleMethodView ModuleBMethodView { get; }
        IModuleMethodView ModuleCMethodView { get; }
        IModuleMethodView ModuleDMethodView { get; }

        bool SampleInletHeaderVisible { get; set; }
        int NumberOfModulesDisplayed { get; set; }      
        
        IBooleanView SampleConditionerEnableHeaterView { get; }
        IEnumView SampleConditionerPurgeFlowRateView { get; }
        ITextView SampleConditionerPurgeTimeView { get; }

        bool IsSampleConditionerVisible { get; set; }

    }
}
