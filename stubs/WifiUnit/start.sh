#!/bin/sh
# Wi-Fi unit stand-in: the network unit's SSH server, played by Debian's openssh-server sshd run as a
# plain process on 127.0.0.1:<port>, with its own host key and settings (sshd_config beside this file)
# and one login given to sshd alone through nss_wrapper (libnss-wrapper): no account of this machine
# is used or changed. Every command of a session runs through unit-shell, which moves its absolute
# paths under <unit folder>, so the engine's reads, writes and SCP uploads act on that tree only.
# Usage: start.sh <unit folder> <port> <login> <password>   (stops on SIGTERM, or after an hour)
set -e
here=$(cd "$(dirname "$0")" && pwd)
tree=$(cd "$1" && pwd); port=$2; login=$3; password=$4
run=$tree.sshd
mkdir -p "$run/bin"
[ -f "$run/host_key" ] || ssh-keygen -q -t ed25519 -N '' -f "$run/host_key"
# the tools the unit's commands may use
for t in sh cat ls mkdir rm chmod touch sync find grep egrep sleep scp; do ln -sf "$(command -v $t)" "$run/bin/$t"; done
printf '%s:x:%s:%s:Wi-Fi unit:%s/root:/bin/sh\n' "$login" "$(id -u)" "$(id -g)" "$tree" > "$run/passwd"
getent passwd sshd >> "$run/passwd" || true
printf '%s:x:%s:\n' "$(id -gn)" "$(id -g)" > "$run/group"
printf '%s:%s:::::::\n' "$login" "$(openssl passwd -6 "$password")" > "$run/shadow"
[ "$(id -u)" != 0 ] || mkdir -p /run/sshd
export LD_PRELOAD="$(ls /usr/lib/*/libnss_wrapper.so | head -n 1)" NSS_WRAPPER_PASSWD="$run/passwd" \
    NSS_WRAPPER_GROUP="$run/group" NSS_WRAPPER_SHADOW="$run/shadow"
exec timeout 3600 /usr/sbin/sshd -D -e -f "$here/sshd_config" -o Port="$port" -o HostKey="$run/host_key" \
    -o PidFile="$run/sshd.pid" -o ForceCommand="$here/unit-shell $tree"
