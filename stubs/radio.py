#!/usr/bin/env python3
"""Stand-in for the radio, not a radio: plays a radio bootloader's side of the update protocol on
a pseudo-terminal whose slave side is linked to --port, so the tool can open it as a serial port. Good data packets are written to --out; --silent answers nothing.

python3 stubs/radio.py --port PATH --out FILE [--modem] [--silent]
"""
import argparse
import os
import pty
import time
import tty

BOOT = bytes([0x40, 0x24, 0x2A, 0x25, 0x26, 0x23, 0x27, 0x22])
ACK = b"\r\nACK"
ANSWERS = {b"boot_start": b"\r\nboot start\r\n", b"write page": b"\r\nget page\r\n"}


def checksum(page, modem):
    if modem:
        page = bytes(b ^ 0x33 for b in page)
    total = sum(page) & 0xFFFF
    return bytes([total >> 8, total & 0xFF])


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", required=True)
    parser.add_argument("--out", required=True)
    parser.add_argument("--modem", action="store_true")
    parser.add_argument("--silent", action="store_true")
    args = parser.parse_args()

    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.lexists(args.port):
        os.remove(args.port)
    os.symlink(os.ttyname(slave), args.port)
    print("ready", flush=True)

    pending = bytearray()

    def take(count):
        while len(pending) < count:
            pending.extend(os.read(master, 4096))
        chunk = bytes(pending[:count])
        del pending[:count]
        return chunk

    def answer(text):
        time.sleep(0.02)  # a radio takes a moment, writing flash
        os.write(master, text)

    out = None
    last = None
    size = 512 if args.modem else 256
    while True:
        first = take(1)
        if args.silent:
            continue
        command = first + take(len(BOOT) - 1 if first == BOOT[:1] else 9)
        if command == BOOT:
            if out is None:
                out = open(args.out, "wb")
            answer(ACK + b"\r\ninto boot\r\n" if args.modem and last == BOOT else ACK)
        elif command in ANSWERS:
            answer(ANSWERS[command])
            if command == b"write page":
                packet = take(size + 3 if args.modem else size + 2)
                good = packet[size:size + 2] == checksum(packet[:size], args.modem)
                if good and (not args.modem or packet[-1] == 0x03):
                    out.write(packet[:size])
                    answer(b"\r\nwrite OK\r\n")
        elif command == b"ISP finish" and out is not None:
            out.close()
            out = None
        last = command


if __name__ == "__main__":
    main()
