#!/usr/bin/env bash
# Puts the third-party scripts and styles that the web console's pages load into site/, from the
# npm registry (scripts/client/package.json). Where the registry has no package of the version a
# page names, the nearest served one stands in (jQuery UI 1.12 for the 1.10 custom build,
# fullcalendar 2.3's print styles); files it has no package for stay missing.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
client=$root/scripts/client
site=$root/site
[ -d "$client/node_modules" ] || npm ci --prefix "$client" --no-audit --no-fund
m=$client/node_modules
while read -r to from; do
    mkdir -p "$(dirname "$site/$to")"
    cp "$m/$from" "$site/$to"
done <<MAP
js/jquery-1.9.1.min.js jquery/jquery.min.js
js/jquery-ui-1.10.1.custom.min.js jquery-ui-dist/jquery-ui.min.js
css/ralvorix/jquery-ui-1.10.1.custom.css jquery-ui-dist/jquery-ui.min.css
js/jquery.browser.min.js jquery.browser/dist/jquery.browser.min.js
js/moment.min.js moment/min/moment.min.js
js/jquery.form.min.js jquery-form/jquery.form.js
js/jquery.dataTables.js datatables/media/js/jquery.dataTables.js
js/visibility.core.js visibilityjs/lib/visibility.core.js
js/visibility.fallback.js visibilityjs/lib/visibility.fallback.js
js/visibility.timers.js visibilityjs/lib/visibility.timers.js
js/jquery.jqplot.min.js jqplot/jquery.jqplot.min.js
css/jquery.jqplot.min.css jqplot/jquery.jqplot.min.css
js/jqplot.highlighter.js jqplot/jqplot.highlighter.js
js/sorttable.js sorttable/sorttable.js
fullcalendar/fullcalendar.print.css fullcalendar/dist/fullcalendar.print.css
MAP
mkdir -p "$site/css/ralvorix/images"
cp "$m"/jquery-ui-dist/images/*.png "$site/css/ralvorix/images/"
