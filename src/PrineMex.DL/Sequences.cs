/*
 * Declares a private generic delegate taking one item, returning nothing.
 */
using System.Data.Common;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

internal static class Sequences
{
  private delegate void ItemHandler<T0>(T0 item);
}
