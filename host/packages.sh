#!/usr/bin/env bash
# The Debian packages the program needs, installed when missing (libjs-jquery: the jQuery that nginx serves to the
# pages). start.sh and .ci/run run it.
need=()
for p in mono-complete mono-fastcgi-server4 nginx-light libgdiplus fonts-dejavu-core libjs-jquery; do
  dpkg -s "$p" >/dev/null 2>&1 || need+=("$p")
done
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}"
fi
