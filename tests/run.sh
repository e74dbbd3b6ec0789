#!/bin/bash
cd "$(dirname "$0")/.."
rm -f /tmp/offers.txt /tmp/Demo-OfferInstaller.log
stubs/host.sh stubs/config.json 2> /tmp/host.err
passed=0 failed=0
check() { if grep -qs "$1" "$2"; then ((passed++)); else ((failed++)); echo "FAIL: $1"; fi; }
check '^-a$' /tmp/offers.txt
check 'GET /postback?a ' /tmp/host.err
check 'GET /event?code=2&fatal=True&offer=&message=Response' /tmp/host.err
check 'end of the offer installation' /tmp/Demo-OfferInstaller.log
if stubs/host.sh /dev/null &> /dev/null; then echo "FAIL: exit code"; ((failed++)); else ((passed++)); fi
echo "$passed passed, $failed failed"
((!failed))
