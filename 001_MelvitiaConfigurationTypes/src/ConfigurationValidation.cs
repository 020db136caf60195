using System.Collections.Generic;

namespace Melvitia.Configuration.Types
{
    public enum ValidationType
    {
        userInterfaceValidation
    }

    /// <summary>
    /// The messages of the last validation run.
    /// </summary>
    public class ValidationError
    {
        public List<string> ErrorList { get; } = new List<string>();
    }

    /// <summary>
    /// A settings model that checks its own properties.
    /// </summary>
    public interface IConfigurationValidation
    {
        ValidationError ValidationError { get; set; }

        string GetValidationError(string aProperty, ValidationType aType);

        bool Validate();
    }

    public static class ConfigurationValidation
    {
        /// <summary>
        /// Returns the error text for the property, or null when it is valid.
        /// </summary>
        public delegate string ValidationProcedure(string aProperty, ValidationType aType);

        /// <summary>
        /// Asks for each listed property and records every error; true when there is none.
        /// </summary>
        public static bool IsValid(string[] aProperties, ValidationProcedure aProcedure, ValidationError aValidationError)
        {
            foreach (string property in aProperties)
            {
                string error = aProcedure(property, ValidationType.userInterfaceValidation);
                if (error != null)
                    aValidationError.ErrorList.Add(error);
            }
            return aValidationError.ErrorList.Count == 0;
        }
    }
}
