#!/usr/bin/env python3
"""Stand-in for a fiscal printer of The Factory HKA, a device that is not rebuilt here.

It plays the printer's serial protocol on standard input and output, for socat to put on a
pseudo-terminal (see the README), and writes what it prints to a paper file. It answers only the
frames RalveNex sends: S1, S3, i0N (customer line), an item, 101 (pay in cash), 7 (cancel),
I0X and I0Z (reports). A frame is STX command ETX LRC; the answer is ACK, NAK or STX data ETX LRC.
It refuses (NAK) anything else, an item of quantity zero, and an item or payment with no open invoice.
"""
import argparse
import os
import re
from decimal import Decimal

STX, ETX, ACK, NAK = 0x02, 0x03, 0x06, 0x15
TAX_MARKS = ' !"#'
ITEM = re.compile(r'([ !"#])(\d{10})(\d{8})(.*)', re.S)


def lrc(data):
    value = 0
    for byte in data:
        value ^= byte
    return value


class Printer:
    def __init__(self, args):
        self.args = args
        self.rates = [int(rate) for rate in args.rates.split(',')]
        self.last_invoice = self.invoices_today = self.last_z = 0
        self.day_total = Decimal(0)
        self.invoice = None

    def paper(self, lines):
        with open(self.args.paper, 'a', encoding='utf-8') as paper:
            paper.write('\n'.join(lines) + '\n\n')

    def handle(self, cmd):
        """The data of a status answer, or True (ACK) or False (NAK)."""
        if cmd == 'S1':
            return '\n'.join(['S1', '00', '%017d' % (self.day_total * 100), '%08d' % self.last_invoice,
                              '%05d' % self.invoices_today, '%04d' % self.last_z, self.args.rif, self.args.serial])
        if cmd == 'S3':
            return '\n'.join(['S3'] + ['%04d' % rate for rate in self.rates])
        if re.fullmatch(r'i0[1-8].*', cmd, re.S):
            if self.invoice is None:
                self.invoice = {'lines': [], 'total': Decimal(0)}
            self.invoice['lines'].append(cmd[3:])
            return True
        item = ITEM.fullmatch(cmd)
        if item and self.invoice is not None and int(item.group(3)) > 0:
            tax = TAX_MARKS.index(item.group(1))
            price = Decimal(int(item.group(2))) / 10 ** self.args.decimals
            count = Decimal(int(item.group(3))) / 1000
            amount = (price * count).quantize(Decimal('0.01'))
            rate = Decimal(self.rates[tax - 1]) / 100 if tax else Decimal(0)
            self.invoice['total'] += amount + (amount * rate / 100).quantize(Decimal('0.01'))
            self.invoice['lines'].append('%s %s x %s (%s) %s' % (item.group(4), count.normalize(), price,
                                                                 'E' if tax == 0 else 'G%d %s%%' % (tax, rate), amount))
            return True
        if cmd == '101' and self.invoice is not None:
            self.last_invoice += 1
            self.invoices_today += 1
            self.day_total += self.invoice['total']
            self.paper(['FACTURA %08d' % self.last_invoice] + self.invoice['lines'] +
                       ['TOTAL %s' % self.invoice['total'], 'EFECTIVO %s' % self.invoice['total']])
            self.invoice = None
            return True
        if cmd == '7' and self.invoice is not None:
            self.paper(['FACTURA ANULADA'] + self.invoice['lines'])
            self.invoice = None
            return True
        if cmd in ('I0X', 'I0Z'):
            if cmd == 'I0Z':
                self.last_z += 1
            self.paper(['REPORTE X' if cmd == 'I0X' else 'REPORTE Z %04d' % self.last_z,
                        'FACTURAS %d' % self.invoices_today, 'VENTAS %s' % self.day_total])
            if cmd == 'I0Z':
                self.invoices_today = 0
                self.day_total = Decimal(0)
            return True
        return False


def read_byte():
    byte = os.read(0, 1)
    if not byte:
        raise EOFError
    return byte[0]


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument('--rif', default='J-12345678-9')
    parser.add_argument('--serial', default='Z1A1234567')
    parser.add_argument('--rates', default='1600,800,3100', help='the three VAT rates, 2 implied decimals')
    parser.add_argument('--decimals', type=int, default=2, help="decimals in an item's price")
    parser.add_argument('--paper', default='hka-paper.txt')
    printer = Printer(parser.parse_args())
    try:
        while True:
            if read_byte() != STX:
                continue
            body = bytearray([read_byte()])
            while body[-1] != ETX:
                body.append(read_byte())
            if read_byte() != lrc(body):
                os.write(1, bytes([NAK]))
                continue
            answer = printer.handle(body[:-1].decode('ascii', 'replace'))
            if isinstance(answer, str):
                data = answer.encode('ascii') + bytes([ETX])
                os.write(1, bytes([STX]) + data + bytes([lrc(data)]))
            else:
                os.write(1, bytes([ACK if answer else NAK]))
    except EOFError:
        pass


if __name__ == '__main__':
    main()
