/*
 * Adds selection state with change notifications to models shown in lists.
 */
namespace Shared.Core.Models
{
    public class BaseListItemModel : BaseModel
    {
        private bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Notifies only on a real change; setting IsSelected also raises a
                // HasSelectedHighlight change so bindings re-read the highlight, even though that
                // value is stored separately and is not changed here.
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                    OnPropertyChanged("HasSelectedHighlight");
                }
            }
        }
        private bool _hasSelectedHighlight;
        public bool HasSelectedHighlight
        {
            get
            {
                return _hasSelectedHighlight;
            }
            set
            {
                if (_hasSelectedHighlight != value)
                {
                    _hasSelectedHighlight = value;
                    OnPropertyChanged("HasSelectedHighlight");
                }
            }
        }
    }
}
