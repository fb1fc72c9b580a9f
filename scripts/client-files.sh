#!/usr/bin/env bash
# Puts the third-party scripts and styles that the web console's pages load into site/, from the
# npm registry (scripts/client/package.json). Where the registry has no package of the version a
# page names, the nearest served one stands in (jQuery UI 1.12 for the 1.10 custom build,
# fullcalendar 2.3's print styles, jquery-validation 1.14 for 1.11.1, the first built one); files it has no
# package for stay missing. CLEditor (cleditor/jquery.cleditor.min.js.aspx) is on no registry here: its stand-in
# stubs/CLEditor takes its place.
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
# The scripts the master pages load as pages (.js.aspx): the script beside a page that answers with it as JavaScript.
while read -r to from; do
    mkdir -p "$(dirname "$site/$to")"
    cp "$m/$from" "$site/${to%.aspx}"
    printf '%s\n%s' '<%@ Page Language="C#" ContentType="text/javascript" EnableViewState="false" EnableSessionState="false" %>' \
        "<% Response.WriteFile(Server.MapPath(\"$(basename "${to%.aspx}")\")); %>" > "$site/$to"
done <<MAP
js/jquery.MultiFile.js.aspx jquery-multifile/jquery.MultiFile.js
js/jquery-ui-timepicker-addon.js.aspx jquery-ui-timepicker-addon/dist/jquery-ui-timepicker-addon.js
js/jquery.validate_1-11-1.js.aspx jquery-validation/dist/jquery.validate.js
js/bootstrap-select.js.aspx bootstrap-select/dist/js/bootstrap-select.js
js/jquery.blockUI.js.aspx block-ui/jquery.blockUI.js
cleditor/jquery.cleditor.min.js.aspx ../../../stubs/CLEditor/jquery.cleditor.js
MAP
mkdir -p "$site/css/ralvorix/images"
cp "$m"/jquery-ui-dist/images/*.png "$site/css/ralvorix/images/"
