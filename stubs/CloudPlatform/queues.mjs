// Stands in for the cloud platform's AWS queues, on 127.0.0.1 only: SQS (the npm package fauxqs, AWS JSON
// protocol) on SQS_PORT and Kinesis (the npm package kinesalite) on KINESIS_PORT. Queues and streams are
// created by their clients (the stand-in creates an installation's queue and the journal stream).
import { buildApp } from "fauxqs";
import { createRequire } from "node:module";

const require = createRequire(import.meta.url);
const kinesalite = require("kinesalite");

const sqsPort = parseInt(process.env.SQS_PORT ?? "9533");
const kinesisPort = parseInt(process.env.KINESIS_PORT ?? "9534");

await buildApp({ logger: false }).listen({ port: sqsPort, host: "127.0.0.1" });
kinesalite({ createStreamMs: 0 }).listen(kinesisPort, "127.0.0.1");
console.log(`SQS on 127.0.0.1:${sqsPort}, Kinesis on 127.0.0.1:${kinesisPort}`);
