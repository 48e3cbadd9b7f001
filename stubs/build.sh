#!/usr/bin/env bash
# Builds the device driver stand-ins (see README) as the shared libraries Mono loads for the
# drivers' DLL names, into the folder given (the test output, beside RaltaLor.dll).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
out="${1:?usage: build.sh OUTPUT_FOLDER}"
mkdir -p "$out"
gcc -shared -fPIC -O2 -o "$out/libvideoocr.so" "$here/videoocr.c" "$here/mrz.c"
gcc -shared -fPIC -O2 -pthread -o "$out/libAccess_IS_MSR.so" "$here/msr.c" "$here/mrz.c"
gcc -shared -fPIC -O2 -pthread -o "$out/libSydeVan_Sc.so" "$here/sc.c"
gcc -shared -fPIC -O2 -o "$out/libSydeVanCi.so" "$here/ci.c"
