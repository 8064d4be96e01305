#!/bin/sh
# Stand-in for fop.bat, the Windows start script of Apache FOP that 011_GarlaVik's ProgressDialog
# runs as "<fop folder>\fop.bat": it hands its arguments to Debian's fop (package fop). Windows
# drops the trailing spaces of a file name, so each argument loses them here too (ProgressDialog
# passes -c "<fop folder>/userconfig.xml ").
for a in "$@"; do
  shift
  set -- "$@" "$(printf '%s' "$a" | sed 's/[[:space:]]*$//')"
done
exec fop "$@"
