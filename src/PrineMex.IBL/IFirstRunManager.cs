/*
 * Run returns a list of string and exception pairs, so one run can report several failures.
 */
using System;
using System.Collections.Generic;

namespace PrineMex.IBL {
    public interface IFirstRunManager {
        List<Tuple<string, Exception>> Run();
    }
}
