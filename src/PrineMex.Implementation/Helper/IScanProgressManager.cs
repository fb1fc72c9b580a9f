/*
 * Extends IScanProgress with one queueing call that takes an Asset and a priority flag defaulting
 * to false.
 */
using log4net;
using PrineMex.IBL;
using PrineMex.BL;
using PrineMex.BaseClasses;
using System.Collections.Concurrent;
using PrineMex.Utilities;
using PrineMex.Interfaces;

namespace PrineMex.Helper
{
    public interface IScanProgressManager : IScanProgress
    {

        void AddComputerToQueue(Asset myAsset, bool priority = false);

    }

}
