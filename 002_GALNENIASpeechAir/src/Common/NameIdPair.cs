namespace GALNENIA.SpeechAir.Common
{
    /// <summary>
    /// One item of a dropdown list: the value (Id) and the text shown for it (Name).
    /// </summary>
    /// <typeparam name="T">The type of the value.</typeparam>
    internal class NameIdPair<T>
    {
        /// <summary>
        /// Creates an item.
        /// </summary>
        public NameIdPair(T id, string name)
        {
            this.Id = id;
            this.Name = name;
        }

        /// <summary>
        /// The value.
        /// </summary>
        public T Id { get; private set; }

        /// <summary>
        /// The display text of the value.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The display text, so a list without a template shows it.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
