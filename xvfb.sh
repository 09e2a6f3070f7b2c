# Sourced by start.sh and test.sh: with no DISPLAY, starts Xvfb on :99 (once) and exports DISPLAY.
if [ -z "${DISPLAY:-}" ]; then
  lockpid=$(tr -d ' ' 2>/dev/null </tmp/.X99-lock || true)
  if [ -z "$lockpid" ] || ! kill -0 "$lockpid" 2>/dev/null; then
    rm -f /tmp/.X99-lock /tmp/.X11-unix/X99
    (exec setsid nohup Xvfb :99 -screen 0 1280x1024x24 -nolisten tcp >/tmp/xvfb-99.log 2>&1 </dev/null) &
    for _ in $(seq 50); do [ -S /tmp/.X11-unix/X99 ] && break; sleep 0.2; done
    [ -S /tmp/.X11-unix/X99 ] || { echo "Xvfb did not start" >&2; cat /tmp/xvfb-99.log >&2; exit 1; }
  fi
  export DISPLAY=:99
fi
