#!/usr/bin/env bash
# Builds the licensing library stand-in (libsenl.so, needs gcc) and copies it into the folders given
# (e.g. the worklist's and its tests' build folders). Mono maps "senl.dll" to it (the worklist's
# .exe.config). Files are written under a temporary name and moved, so parallel builds don't clash.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
out="$here/bin"
mkdir -p "$out"
tmp="$(mktemp "$out/libsenl.XXXXXX")"
gcc -shared -fPIC -O2 -Wall -Wextra -o "$tmp" "$here/senl.c"
chmod 755 "$tmp"
mv -f "$tmp" "$out/libsenl.so"
for dir in "$@"; do
  mkdir -p "$dir"
  copy="$(mktemp "$dir/libsenl.XXXXXX")"
  cp "$out/libsenl.so" "$copy"
  chmod 755 "$copy"
  mv -f "$copy" "$dir/libsenl.so"
done
