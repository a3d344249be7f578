using SOLLATRA.Util;

namespace SOLLATRA.SeaTag.Argos
{
    /// <summary>
    /// A platform the Argos account offers, with its program, and whether the user chose it for
    /// the updates.
    /// </summary>
    public class ArgosPlatform : BindableObject
    {
        private bool _isSelected;

        public ArgosPlatform(int platformId, int programNumber)
        {
            PlatformId = platformId;
            ProgramNumber = programNumber;
        }

        public int PlatformId { get; private set; }

        public int ProgramNumber { get; private set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                onPropertyChanged("IsSelected");
            }
        }
    }
}
