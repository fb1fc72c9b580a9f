/*
 * Declares one cleanup member that takes a cutoff DateTime, returns an int and needs no context.
 */
using System;

namespace PrineMex.IDL.Recognition
{
    public interface ICanRemoveOldAndUnlinked
    {
        int RemoveOldAndUnlinked(DateTime dateTimeToDelete);
    }
}
