using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// A component that writes its settings into a table and reads them back.
    /// </summary>
    public interface IPropertiesOwner
    {
        void SaveProperties(Dictionary<string, object> ht);
        void LoadProperties(Dictionary<string, object> ht);
    }
}
