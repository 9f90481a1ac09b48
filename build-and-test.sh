#!/usr/bin/env bash
# Builds the whole solution and runs every test, on a clean machine too:
# installs Mono, Xvfb, xdotool and gcc from Debian's packages when they are missing.
set -euo pipefail
cd "$(dirname "$0")"

need=()
command -v mono >/dev/null 2>&1 || need+=(mono-complete)
command -v xvfb-run >/dev/null 2>&1 || need+=(xvfb)
command -v xdotool >/dev/null 2>&1 || need+=(xdotool)
command -v gcc >/dev/null 2>&1 || need+=(gcc)
if [ ${#need[@]} -gt 0 ]; then
  SUDO=""; [ "$(id -u)" -eq 0 ] || SUDO=sudo
  $SUDO apt-get update -qq
  DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq "${need[@]}" >/dev/null
fi

# stubs/wininet: the WinINet stand-in that VeldedexExample copies beside itself
gcc -shared -fPIC -O2 -o stubs/wininet/libwininet.so stubs/wininet/wininet.c
export MONO_IOMAP=all
dotnet build CFP.slnx -nologo -v q
log=$(mktemp)
status=0
dotnet test CFP.slnx --no-build -nologo 2>&1 | tee "$log" || status=$?
# one plain closing line: "N passed, N failed"
awk '/Total:/ { for (i = 1; i <= NF; i++) { if ($i == "Passed:") p += $(i+1); if ($i == "Failed:") f += $(i+1) } }
     END { printf "%d passed, %d failed\n", p, f }' "$log"
rm -f "$log"
exit $status
