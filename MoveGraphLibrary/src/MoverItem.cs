namespace MoveGraphLibrary
{
    /// <summary>
    /// One entry of a Mover's queue.
    /// </summary>
    public class MoverItem
    {
        private GraphicalObject m_source;

        internal MoverItem(GraphicalObject source)
        {
            m_source = source;
        }

        /// <summary>The registered object.</summary>
        public GraphicalObject Source { get { return m_source; } }
    }
}
