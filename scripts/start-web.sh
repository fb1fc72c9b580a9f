#!/usr/bin/env bash
# Builds the web console and serves site/ on http://127.0.0.1:$WEB_PORT/: ASP.NET in
# fastcgi-mono-server4 (on 127.0.0.1:$FASTCGI_PORT) behind nginx, both in the foreground until
# this script is stopped. The database is the SQL Server stand-in on 127.0.0.1:$SQLSERVER_PORT;
# start it, and the service that creates the database, first.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
site=$root/site
WEB_PORT=${WEB_PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
SQLSERVER_PORT=${SQLSERVER_PORT:-1433}
run=${WEB_RUN_DIR:-${TMPDIR:-/tmp}/web-console-$WEB_PORT}

# The third-party scripts and styles from the npm registry (WEB_CLIENT_FILES=0 skips them).
[ "${WEB_CLIENT_FILES:-1}" = 0 ] || "$root/scripts/client-files.sh"

# bin/: the web assemblies, and a map (bin/*.compiled) for every marker file, i.e. a page, master
# or global.asax that exists only compiled; the marker holds the name of its class in Web.dll.
rm -rf "$site/bin"
dotnet build "$root/src/Web/Web.csproj" -nologo -v q -o "$site/bin"
n=0
while IFS= read -r -d '' f; do
    type=$(head -c 200 "$site/$f")
    [[ $type =~ ^ASP\.[A-Za-z0-9_]+$ ]] || continue
    [[ $f == *.asax ]] && result=8 || result=3
    n=$((n + 1))
    printf '<preserve resultType="%s" virtualPath="%s" assembly="Web" type="%s"/>\n' "$result" "${f#.}" "$type" > "$site/bin/$n.compiled"
done < <(cd "$site" && find -L . -path ./bin -prune -o -type f \( -name '*.aspx' -o -name '*.master' -o -name '*.asax' \) -size -200c -print0)

# The site's own data folders, which the configuration pages list: the asset action icons
# (actions/) and the uploaded login and helpdesk logos (customdata/).
mkdir -p "$site/actions" "$site/customdata"

cat > "$site/connectionStrings.config" <<CONF
<connectionStrings>
  <add name="ralvorix" connectionString="Data Source=127.0.0.1,$SQLSERVER_PORT;Initial Catalog=ralvorix;User ID=sa;Password=x" providerName="System.Data.SqlClient" />
</connectionStrings>
CONF

mkdir -p "$run"
sed -e "s#@SITE@#$site#g" -e "s#@RUN@#$run#g" -e "s#@WEB_PORT@#$WEB_PORT#g" -e "s#@FASTCGI_PORT@#$FASTCGI_PORT#g" \
    "$root/scripts/nginx-web.conf" > "$run/nginx.conf"

pids=()
trap 'kill "${pids[@]}" 2>/dev/null; wait' EXIT INT TERM
fastcgi-mono-server4 /applications=/:"$site"/ /socket=tcp:127.0.0.1:"$FASTCGI_PORT" &
pids+=($!)
nginx -c "$run/nginx.conf" -p "$run" -g 'daemon off;' &
pids+=($!)
echo "web console: http://127.0.0.1:$WEB_PORT/ ($n precompiled pages)"
wait -n "${pids[@]}"
