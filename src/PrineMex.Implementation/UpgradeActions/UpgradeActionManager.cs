/*
 * Reads the upgrade file into version and action entries, runs each matching action in file order
 * and rewrites the file after every success, so only failed pairs stay behind. HandleUpgrade
 * drives the loop: GetUpgradeEntries parses every pair up front, ExecuteUpgradeAction maps the
 * lowercased name to one of the three injected actions, and RemoveHandledEntry deletes the pair
 * just run. Failures are logged and counted, not rethrown, so one failing action does not stop the
 * rest. When the last pair is removed, the file is deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using PrineMex.Utilities.Logging;

namespace PrineMex.UpgradeActions {
    /// <summary>
    /// Runs the actions listed in PrineMex.UpgradeActions.txt beside the executing assembly. The
    /// file holds line pairs, a version line and then an action line, each written as key=value.
    /// </summary>
    public class UpgradeActionManager {
        public readonly IPerformUnlinkCloudInstallationWithoutDataDeletion _dataDeletionAction;
        public readonly IPrefillRecognition _prefillRecognitionAction;
        public readonly ICheckNegotiatedTerms _checkNegotiatedTerms;

        public UpgradeActionManager(
            IPerformUnlinkCloudInstallationWithoutDataDeletion dataDeletionAction,
            IPrefillRecognition prefillRecognitionAction,
            ICheckNegotiatedTerms checkNegotiatedTerms
        ) {
            _dataDeletionAction = dataDeletionAction ?? throw new ArgumentNullException(nameof(dataDeletionAction));
            _prefillRecognitionAction = prefillRecognitionAction ?? throw new ArgumentNullException(nameof(prefillRecognitionAction));
            _checkNegotiatedTerms = checkNegotiatedTerms ?? throw new ArgumentNullException(nameof(checkNegotiatedTerms));
        }

        public void HandleUpgrade() {
            int keptEntries = 0;
            foreach (UpgradeEntry entry in GetUpgradeEntries()) {
                try {
                    ExecuteUpgradeAction(entry.Action, entry.Version);
                    // This drops the pair after the entries still kept, so it relies on entries being
                    // handled in the same order as the file.
                    RemoveHandledEntry(keptEntries);
                } catch (Exception exception) {
                    // This is also reached when RemoveHandledEntry throws after the action has
                    // run, so that pair stays in the file and counts as kept.
                    keptEntries++;
                    Logging.AlwaysLogSection(LogSection.UpgradeActions, LogLevel.Error, "Unable to perform upgrade action", error: exception);
                }
            }
        }

        private void ExecuteUpgradeAction(string actionName, string version) {
            IUpgradeAction action = GetUpgradeAction(actionName);
            // An unknown name returns without throwing, so HandleUpgrade still removes its pair
            // from the file.
            if (action == null) {
                Logging.AlwaysLogSection(LogSection.UpgradeActions, LogLevel.Error, $"No upgradeaction {actionName} can be found. This action is skipped.");
                return;
            }

            Logging.AlwaysLogSection(LogSection.UpgradeActions, LogLevel.Info, $"upgradeaction {actionName} has been found and will be executed.");
            action.Execute(version);
        }

        private IUpgradeAction GetUpgradeAction(string actionName) {
            // Names arrive lowercased from ParseAction, so these cases must stay lowercase to
            // match.
            switch (actionName) {
                case "unlinkcloudinstallationwithoutdatadeletion":
                    return _dataDeletionAction;

                case "prefillrecognition":
                    return _prefillRecognitionAction;

                case "checknegotiatedterms":
                    return _checkNegotiatedTerms;

                default:
                    return null;
            }
        }

        private static void RemoveHandledEntry(int keptEntries) {
            var path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty, "PrineMex.UpgradeActions.txt");
            var allLines = File.ReadAllLines(path);
            var remainingLines = allLines.Take(keptEntries * 2).Concat(allLines.Skip(keptEntries * 2 + 2)).ToArray();
            if (remainingLines.Any()) {
                File.WriteAllLines(path, remainingLines);
            } else {
                File.Delete(path);
            }
        }

        private static IEnumerable<UpgradeEntry> GetUpgradeEntries() {
            var entries = new List<UpgradeEntry>();
            try {
                var lines = ReadUpgradeFile();

                // An odd line count makes the last lines[index + 1] throw; the catch logs it and
                // the entries built before that are still returned.
                for (int index = 0; index < lines.Length; index += 2) entries.Add(CreateUpgradeEntry(lines[index], lines[index + 1]));
            } catch (Exception exception) {
                Logging.AlwaysLogSection(LogSection.UpgradeActions, LogLevel.Error, "Unable to handle UpgradeFile", error: exception);
            }

            return entries;
        }

        private static string[] ReadUpgradeFile() {
            var lines = new string[0];
            var path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty, "PrineMex.UpgradeActions.txt");
            if (File.Exists(path)) {
                Logging.AlwaysLogSection(LogSection.UpgradeActions, LogLevel.Info, "Reading from upgradefile");

                lines = File.ReadAllLines(path);
            }

            return lines;
        }

        private static UpgradeEntry CreateUpgradeEntry(string versionLine, string actionLine) {
            var action = ParseAction(actionLine);
            var version = ParseVersion(versionLine);

            return new UpgradeEntry { Version = version, Action = action };
        }

        private static string ParseVersion(string line) {
            // Only the text between the first and second '=' is used: 'version=1.2' gives '1.2',
            // and a line without '=' gives the fallback.
            var parts = line.Split('=');
            var version = "Unknown version";
            if (parts.Length >= 2) version = parts[1].Trim();

            return version;
        }

        private static string ParseAction(string line) {
            var parts = line.Split('=');
            var action = "unknown action";
            // Lowercasing makes 'Action=PrefillRecognition' match 'prefillrecognition'; the
            // fallback matches no case and is skipped.
            if (parts.Length >= 2) action = parts[1].Trim().ToLowerInvariant();

            return action;
        }

        private struct UpgradeEntry {
            public string Version;
            public string Action;
        }
    }
}
