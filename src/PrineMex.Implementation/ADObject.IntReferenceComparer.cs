namespace PrineMex
{
    public abstract partial class ADObject
    {
        /// <summary>
        /// Lets a list of ids be compared with a list of references by database id.
        /// </summary>
        private sealed class IntReferenceComparer : AssetDataWriter.ICrossTypeComparer<int, ObjectReference>
        {
            public int Compare(int id, ObjectReference reference)
            {
                return id.CompareTo(reference.GetObjectId());
            }

            public int Compare(ObjectReference reference, int id)
            {
                return reference.GetObjectId().CompareTo(id);
            }
        }
    }
}
