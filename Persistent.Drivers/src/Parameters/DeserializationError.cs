namespace Persistent.Drivers.Parameters
{
   using System;
   using System.Collections.Generic;
   using System.Collections.ObjectModel;
   using System.Globalization;
   using Persistent.Drivers.Parameters.resources;

   /// <summary>
   /// Error appearing when deserializing
   /// </summary>
   public class DeserializationErrorCollection : Collection<DeserializationError>
   {
      /// <summary>
      /// Method used to build a chain of parameter names.
      /// </summary>
      /// <param name="parameter">the parameter to start with. this param and its tree of parent will be used to build the full parameter name chain.</param>
      /// <returns>a string value which is the identification of a parameter. Using this method all parameters have an unique identification</returns>
      private static string BuildFullParameterName(BaseParameter parameter)
      {
         // a null value generates an empty string
         if (parameter == null)
         {
            // A missing parameter leaves the name prefix empty, though the report message is still
            // added.
            return string.Empty;
         }

         // if the parameter is a column we need to access the parent's parent, so we have to get the list from the table
         ColumnParameter column = parameter as ColumnParameter;

         // first we save the parameter name
         string result = parameter.Name;

         // then get the list of parents of the list
         IList<BaseParameter> parentList = parameter.BuildParentList();

         // in the case of a column we still have some modifications
         if (column != null)
         {
            // first, change the list of parents
            parentList = column.ParentTable.BuildParentList();

            // second, the list does not include the table itself so we need to add it
            parentList.Add(column.ParentTable);
         }

         // then we insert in front of the result a string for each parent.
         // we start from the end because the first element of the list is the parent of "parameter" the last is the root.
         // that's why we are going backward in the list
         for (int i = parentList.Count - 1; i >= 0; i--)
         {
            // Each parent is prepended in turn, from the last list entry back to the first.
            result = result.Insert(0, string.Format(CultureInfo.CurrentCulture, "{0} / ", parentList[i].Name));
         }

         // send back the result
         return result;
      }

      /// <summary>
      /// Builds raw report of all errors inside this instance.
      /// </summary>
      /// <returns>Raw report of errors</returns>
      public string BuildRawErrorReport()
      {
         string report = string.Empty;

         // Entries are joined by newlines with no trailing newline, and an empty collection gives
         // string.Empty.
         for (int i = 0; i < this.Count; i++)
         {
            report += this[i].ErrorText;

            if (i < Count - 1)
            {
               report += System.Environment.NewLine;
            }
         }

         return report;
      }

      /// <summary>
      /// Build a resolution error report about all errors in this list
      /// </summary>
      /// <returns>Report of resolution errors for all of these errors</returns>
      [CodeAnalysisAttribute.NDependExclude]
      public string BuildResolutionErrorReport()
      {
         // setting default values for the end result
         string report = string.Empty;

         // and browse the errors
         foreach (DeserializationError error in this)
         {
            // build the parameter full name ( chain of names tag1 -> tag2 -> tag3)
            string parameterName = BuildFullParameterName(error.Parameter);

            // look at the type of problem encountered.
            // we do not have to make differences for the two first on. Since their report can be identical
            switch (error.Error)
            {
               // These three errors share one message that says the value was reset to default.
               case DeserializationErrorType.InvalidNumericalStringValue:
               case DeserializationErrorType.InvalidStringValue:
               case DeserializationErrorType.InvalidEnumValue:
               report += string.Format(
                  CultureInfo.CurrentCulture,
                  TranslatableStringsResources.String_TheXParameterValueIsInvalidAndIsResetToDefault,
                  parameterName);
               break;

               case DeserializationErrorType.InvalidTable:
               case DeserializationErrorType.InvalidTableColumnCount:
               report += string.Format(
                  CultureInfo.CurrentCulture,
                  TranslatableStringsResources.String_TheXTableIsInvalidPleaseReviewItsValues,
                  parameterName);
               break;

               case DeserializationErrorType.InvalidTableColumnCellCount:
               report += string.Format(
                  CultureInfo.CurrentCulture,
                  TranslatableStringsResources.String_TheXColumnIsInvalidPleaseReviewItsValues,
                  parameterName);
               break;

               // This message takes no parameter name, because the whole settings document was
               // rejected.
               case DeserializationErrorType.InvalidXml:
               report += string.Format(
                  CultureInfo.CurrentCulture,
                  TranslatableStringsResources.String_TheControlParametersAreInvalidAllValuesAreResetToDefault);
               break;

               case DeserializationErrorType.ParameterNotFound:
               // verify that the parameter is a container. If yes generate an different message.
               if (error.Parameter is ContainerParameter)
               {
                  report += string.Format(
                     CultureInfo.CurrentCulture,
                     TranslatableStringsResources.String_XNotFoundAllValuesAreSetToDefault,
                     parameterName);
               }
               else
               {
                  report += string.Format(
                     CultureInfo.CurrentCulture,
                     TranslatableStringsResources.String_XParameterNotFoundValueIsSetToDefault,
                     parameterName);
               }

               break;

               case DeserializationErrorType.ParameterOutOfBound:
               // verify that the parameter is a column. If yes generate an different message.
               if (error.Parameter is ColumnParameter)
               {
                  report += string.Format(
                     CultureInfo.CurrentCulture,
                     TranslatableStringsResources.String_OneCellInXIsOutOfBoundsPleaseSetAValueForTheCellInError,
                     parameterName);
               }
               else
               {
                  report += string.Format(
                     CultureInfo.CurrentCulture,
                     TranslatableStringsResources.String_XParameterIsOutOfBoundsValueIsResetToDefault,
                     parameterName);
               }

               break;

               // Both version errors give the same message, which takes no parameter name.
               case DeserializationErrorType.InvalidParameterVersion: // fall through
               case DeserializationErrorType.UnableToUpgradeParametersToCurrentVersion:
               report += string.Format(
                  CultureInfo.CurrentCulture,
                  TranslatableStringsResources.String_TheDriverIsUnableToUpgradeTheControlParametersToTheLatestVersion);
               break;
            }

            // add an end of line
            report += Environment.NewLine;
         }

         return report;
      }
   }

   /// <summary>
   /// Describe a deserialization error and its context
   /// </summary>
   public class DeserializationError
   {
      /// <summary>
      /// Constructor 
      /// </summary>
      /// <param name="parameter">Parameter in error</param>
      /// <param name="error">Type of error</param>
      /// <param name="errorText">Raw error text</param>
      public DeserializationError(BaseParameter parameter, DeserializationErrorType error, string errorText)
      {
         Parameter = parameter;

         Error = error;

         ErrorText = errorText;
      }

      /// <summary>
      /// Gets Parameter that had an error of deserialization.
      /// </summary>
      public BaseParameter Parameter { get; private set; }
      /// <summary>
      /// Gets DeserializationErrorType for the deserialization error.
      /// </summary>
      public DeserializationErrorType Error { get; private set; }
      /// <summary>
      /// Gets Raw error string reporting the error.
      /// </summary>
      public string ErrorText { get; private set; }
   }
}
