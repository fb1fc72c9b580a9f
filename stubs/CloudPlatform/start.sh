#!/usr/bin/env bash
# Starts the cloud platform stand-in: its AWS queues (queues.mjs: SQS and Kinesis from npm, installed here on the
# first start) and the platform itself (GraphQL, tokens, commands, gRPC), in the foreground until Ctrl+C or
# SIGTERM, which stops both. Ports: CLOUD_HTTP_PORT (9531), CLOUD_GRPC_PORT (9532), SQS_PORT (9533),
# KINESIS_PORT (9534). Other arguments go to the platform (--account EMAIL:PASSWORD, --site NAME, ...).
# The gRPC certificate is the stand-in's own test certificate beside this script (localhost.pem, localhost.key).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
export SQS_PORT=${SQS_PORT:-9533} KINESIS_PORT=${KINESIS_PORT:-9534}

[ -d "$here/node_modules/fauxqs" ] && [ -d "$here/node_modules/kinesalite" ] || (cd "$here" && npm install --no-audit --no-fund --no-package-lock --loglevel=error)
dotnet build "$here/CloudPlatform.csproj" -nologo -v q

node "$here/queues.mjs" &
queues=$!
trap 'kill $queues 2>/dev/null' EXIT
sleep 2

dotnet "$here/bin/Debug/CloudPlatform.dll" --http-port "${CLOUD_HTTP_PORT:-9531}" --grpc-port "${CLOUD_GRPC_PORT:-9532}" \
  --cert "$here/localhost.pem" --key "$here/localhost.key" \
  --sqs "http://127.0.0.1:$SQS_PORT/" --kinesis "http://127.0.0.1:$KINESIS_PORT/" "$@"
