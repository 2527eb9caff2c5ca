namespace UnityEngine.UI
{
    public static class SetPropertyUtility
    {
        /// <summary>
        /// Stores newValue and tells whether it differs from the old value.
        /// </summary>
        public static bool SetColor(ref Color currentValue, Color newValue)
        {
            if (currentValue.Equals(newValue))
                return false;
            currentValue = newValue;
            return true;
        }
    }
}
