/*
 * Base class implementing INotifyPropertyChanged. Subclasses call OnPropertyChanged with a
 * property name, which is trimmed before the event is raised and ignored when nobody is
 * subscribed.
 */
using System;
using System.ComponentModel;

namespace EvviRa
{
    public class ObservableObject : INotifyPropertyChanged
    {
         public string _name;
        public string Name
        {
          get
          {
            return _name;
          }

          // Null, empty and whitespace-only values all become ""; other values are trimmed, so "
          // Home " is stored as "Home". Setting Name raises no change event.
          set
          {
             if (value == null)
             {
                _name = "";
             }
             else if (value.Trim() == "")
             {
                _name = "";
             }
             else
             {
                _name = value.Trim();
             }
          }
        }

         public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyname)
        {
            if (PropertyChanged == null)
            {
                return;
            }

            // The name is trimmed, so " Caption " notifies bindings on "Caption". A null name
            // throws.
            PropertyChanged(this, new PropertyChangedEventArgs(propertyname.Trim()));
        }
    }
}
