#!/bin/sh
# mpstoone.sh <sdi>
# Run on the unit (copied to /tmp) at the end of an EMEA serialization with configuration check.
# Moves the unit to manufacturing procedure state 1: stores the SDI read from the HACL database,
# marks the UCI OTA as done, renames the soft-AP to its configured SSID
# ("AJ_" + first three characters of the SDI + "_" + the MAC that ends the current SSID) and writes
# mps=1. The last line printed is the new SSID, which the engine checks in the UCI settings.
SDI="$1"
if [ -z "$SDI" ]; then
    echo "usage: mpstoone.sh <sdi>" >&2
    exit 1
fi

echo -n "$SDI" > /root/pi/sdi || exit 1
mkdir -p /root/ota/niux && : > /root/ota/niux/uciotadone || exit 1

OLD_SSID=$(uci get wireless.@wifi-iface[0].ssid) || exit 1
MAC=$(echo "$OLD_SSID" | sed 's/.*\(..:..:..:..:..:..\)$/\1/')
NEW_SSID="AJ_$(echo "$SDI" | cut -c1-3)_$MAC"
uci set wireless.@wifi-iface[0].ssid="$NEW_SSID" && uci commit wireless || exit 1
uci set alljoyn-onboarding.@onboarding[0].apssid="$NEW_SSID" && uci commit alljoyn-onboarding || exit 1

echo -n 1 > /root/niux/mps || exit 1
sync
echo "mps=1 sdi=$SDI"
echo -n "$NEW_SSID"
