using System.Collections.Generic;
using System.ComponentModel;

namespace Melvitia.Configuration.Types.Ranges
{
    /// <summary>
    /// Base of the option lists of a configuration screen.
    /// </summary>
    public abstract class RangesModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The configuration whose options are listed.
        /// </summary>
        public Configuration Data { get; private set; }

        public abstract Dictionary<int, string> AlarmDelayValues { get; }

        protected RangesModel(Configuration data)
        {
            Data = data;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
