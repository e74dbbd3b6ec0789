#!/bin/sh
# Stand-in for an offer's installer: logs its arguments as a line of /tmp/offers.txt.
echo "$@" >> /tmp/offers.txt
