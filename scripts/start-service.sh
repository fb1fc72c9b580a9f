#!/usr/bin/env bash
# Builds the scanning service and runs it in the console until Ctrl+C or SIGTERM (then it stops cleanly). Its
# database is the SQL Server stand-in on 127.0.0.1:$SQLSERVER_PORT; start that first. The log goes to the console
# and to src/PrineMex/bin/Debug/Logs/PrineMex.log.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
bin=$root/src/PrineMex/bin/Debug
SQLSERVER_PORT=${SQLSERVER_PORT:-1433}

dotnet build "$root/src/PrineMex/PrineMex.csproj" -nologo -v q

connection="Data Source=127.0.0.1,$SQLSERVER_PORT;Initial Catalog=ralvorix;User ID=sa;Password=x"
cat > "$bin/connectionStrings.config" <<CONF
<connectionStrings>
  <add name="ralvorix" connectionString="$connection" providerName="System.Data.SqlClient" />
  <add name="EntityContainer" connectionString="$connection" providerName="System.Data.SqlClient" />
</connectionStrings>
CONF

# gRPC (the cloud sync) trusts the certificate of the cloud platform stand-in (stubs/CloudPlatform/localhost.pem)
# beside the roots GRPC_DEFAULT_SSL_ROOTS_FILE_PATH already names: both go into one bundle in the bin directory.
roots=$bin/grpc-roots.pem
{ [ -z "${GRPC_DEFAULT_SSL_ROOTS_FILE_PATH:-}" ] || [ "$GRPC_DEFAULT_SSL_ROOTS_FILE_PATH" = "$roots" ] || { cat "$GRPC_DEFAULT_SSL_ROOTS_FILE_PATH"; echo; }
  cat "$root/stubs/CloudPlatform/localhost.pem"; } > "$roots.new"
mv "$roots.new" "$roots"
export GRPC_DEFAULT_SSL_ROOTS_FILE_PATH=$roots
cd "$bin"
exec mono PrineMex.exe --console
