#!/usr/bin/env bash
# Builds the licensing library stand-in (libsenl.so) into the output folders given (default: the
# worklist's and its tests' build folders). Mono maps "senl.dll" to it (see the .config files).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
out="$here/bin"
mkdir -p "$out"
gcc -shared -fPIC -O2 -Wall -Wextra -o "$out/libsenl.so" "$here/senl.c"
for dir in "$@"; do
  mkdir -p "$dir"
  cp "$out/libsenl.so" "$dir/"
done
