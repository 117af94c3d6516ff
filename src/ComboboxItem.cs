namespace ZendeRio
{
    /// <summary>
    /// A combo box entry that shows its value, so the box's Text is that value.
    /// </summary>
    public class ComboboxItem<T>
    {
        private readonly T Value;

        public ComboboxItem(T Value)
        {
            this.Value = Value;
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
